using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyBothThumbsTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.FlatCapture];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle, FingerPosition.LeftIndexMiddle, FingerPosition.LeftRingLittle, FingerPosition.LeftThumbRightThumb
        ];
        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.LeftRingLittle, FingerPosition.LeftIndexMiddle, FingerPosition.LeftThumbRightThumb, FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle],
        ];
    }
}
