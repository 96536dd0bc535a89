using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.T10Capture];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle,
            FingerPosition.PlainRightThumb,
            FingerPosition.LeftIndexMiddle, FingerPosition.LeftRingLittle,
            FingerPosition.PlainLeftThumb
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.LeftRingLittle, FingerPosition.LeftIndexMiddle, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle],
        ];
    }
}
