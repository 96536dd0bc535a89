/*
 * Fixes the capture type of the generic capture event data to FingerPosition.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Models
{
  public class FingerprintCaptureEventArgs : CaptureEventArgs<FingerPosition>
  {
  }
}
