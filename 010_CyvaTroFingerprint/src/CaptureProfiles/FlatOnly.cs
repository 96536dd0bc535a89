using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnly : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.T10Capture];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightFour, FingerPosition.PlainRightThumb, FingerPosition.LeftFour, FingerPosition.PlainLeftThumb
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.LeftFour, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.RightFour],
        ];
    }
}
