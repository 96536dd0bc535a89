/*
 * Message that carries one capture profile; the constructor sets it, and it stays writable
 * afterwards.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Messages
{
  public class FingerprintCaptureMessage
  {
    public FingerprintCaptureMessage(CaptureProfile captureProfile) => CaptureProfile = captureProfile;

    public CaptureProfile CaptureProfile { get; set; }
  }
}
