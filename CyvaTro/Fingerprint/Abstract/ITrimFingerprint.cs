/*
 * Contract that trims a finger's image bytes using its segments. Because imageSize is passed by
 * ref, the caller's size can be changed to match the returned data.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using System.Drawing;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ITrimFingerprint
    {
        byte[] TrimImageData(FingerPosition fingerPosition, CaptureProfile captureProfile, byte[] imageData, ref Size imageSize, FingerprintSegment[] fingerprintSegments);
    }
}
