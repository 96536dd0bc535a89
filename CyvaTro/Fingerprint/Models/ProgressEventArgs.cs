/*
 * Event data carrying an integer percent, which the constructor stores without any range check.
 */
using System;


namespace CyvaTro.Fingerprint.Models
{
  public class ProgressEventArgs : EventArgs
  {
    public ProgressEventArgs(int percent) => Percent = percent;

    public int Percent { get; set; }
  }
}
