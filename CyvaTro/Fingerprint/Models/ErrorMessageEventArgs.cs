/*
 * Cancelable event data for an error message; ShowCancel is false unless the constructor's second
 * argument is true.
 */
using System.ComponentModel;


namespace CyvaTro.Fingerprint.Models
{
  public class ErrorMessageEventArgs : CancelEventArgs
  {
    public ErrorMessageEventArgs(string message, bool showCancel = false)
    {
      Message = message;
      ShowCancel = showCancel;
    }

    public string Message { get; set; }
    public bool ShowCancel { get; set; }
  }
}
