/*
 * Contract for running a capture over a whole capture profile, with no result.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ICaptureFingerprintsService
    {
        void Capture(CaptureProfile captureProfile);
    }
}
