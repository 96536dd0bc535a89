/*
 * Cancelable event data carrying one status text, set by the constructor.
 */
using System.ComponentModel;


namespace CyvaTro.Fingerprint.Models
{
  public class StatusMessageEventArgs : CancelEventArgs
  {
    public StatusMessageEventArgs(string text) => Text = text;

    public string Text { get; set; }
  }
}
