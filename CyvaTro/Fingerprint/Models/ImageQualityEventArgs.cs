/*
 * Cancelable event data giving a quality score for one finger position; both values are fixed at
 * construction and cannot be changed later, and Quality may be null.
 */
using System.ComponentModel;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Models
{
  public class ImageQualityEventArgs : CancelEventArgs
  {
    public ImageQualityEventArgs(FingerPosition fingerPosition, NfiqQualityScore? quality)
    {
      FingerPosition = fingerPosition;
      Quality = quality;
    }

    public FingerPosition FingerPosition { get; }
    public NfiqQualityScore? Quality { get; }
  }
}
