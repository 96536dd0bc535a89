/*
 * Contract for capturing one finger position; impression type defaults to LiveScanRolled and
 * capture profile to null.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ICaptureFingerprintService
    {
        void Capture(FingerPosition fingerPosition, ImpressionType impressionType = ImpressionType.LiveScanRolled, CaptureProfile? captureProfile = null);
    }
}
