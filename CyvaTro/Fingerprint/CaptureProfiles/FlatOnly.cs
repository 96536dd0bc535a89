/*
 * Slaps-only layout for Type14Slaps on a scanner that is not two-finger. It has four plain
 * positions, a four-finger slap and a thumb per hand, shown in one row ordered left four, left
 * thumb, right thumb, right four.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnly : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type14Slaps];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightFour, FingerPosition.PlainRightThumb, FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.PlainRightFour],
        ];
    }
}
