using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyBothThumbs : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.FlatCapture];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightFour, FingerPosition.LeftFour, FingerPosition.LeftThumbRightThumb
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.LeftFour, FingerPosition.LeftThumbRightThumb, FingerPosition.RightFour],
        ];
    }
}
