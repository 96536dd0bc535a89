/*
 * Event data holding one read-only flag that says whether the platen is dirty.
 */
using System;

namespace CyvaTro.Fingerprint.Models
{
  public class PlatenEventArgs : EventArgs
  {
    public PlatenEventArgs(bool isPlatenDirty) => IsPlatenDirty = isPlatenDirty;

    public bool IsPlatenDirty { get; }
  }
}
