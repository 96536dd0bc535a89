/*
 * Slaps-only layout for Type14SlapsBothThumbs on a scanner that is not two-finger. Three plain
 * captures, the two four-finger slaps and both thumbs together, are shown in one row with the
 * thumbs between the hands.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyBothThumbs : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type14SlapsBothThumbs];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightFour, FingerPosition.PlainLeftFour, FingerPosition.PlainBothThumbs
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.PlainLeftFour, FingerPosition.PlainBothThumbs, FingerPosition.PlainRightFour],
        ];
    }
}
