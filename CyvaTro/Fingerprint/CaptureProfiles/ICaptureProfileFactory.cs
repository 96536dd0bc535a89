/*
 * Builds an ICaptureProfile from a profile value and a two-finger scanner flag.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    public interface ICaptureProfileFactory
    {
        ICaptureProfile Create(CaptureProfile captureProfile, bool twoFingerScanner);
    }
}
