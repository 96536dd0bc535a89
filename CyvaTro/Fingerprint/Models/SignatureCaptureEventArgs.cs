/*
 * Fixes the generic capture event data to signature captures, typed by SignatureType.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Models
{
  public class SignatureCaptureEventArgs : CaptureEventArgs<SignatureType>
  {
  }
}
