/*
 * Message carrying a finger position; the parameterless constructor leaves Position at the enum's
 * default value.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Messages
{
  public class FingerprintCropSavedMessage
  {
    public FingerprintCropSavedMessage()
    {
    }

    public FingerprintCropSavedMessage(FingerPosition position) => Position = position;

    public FingerPosition Position { get; set; }
  }
}
