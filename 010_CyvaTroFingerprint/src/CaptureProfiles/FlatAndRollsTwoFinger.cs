using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatAndRollsTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.DefaultSD8Capture, CaptureProfile.TemplatesAndMugsCapture];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle, FingerPosition.PlainRightThumb,
            FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle,
            FingerPosition.LeftIndexMiddle, FingerPosition.LeftRingLittle, FingerPosition.PlainLeftThumb,
            FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle, 
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle],
            [FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle],
            [FingerPosition.LeftRingLittle, FingerPosition.LeftIndexMiddle, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.RightIndexMiddle, FingerPosition.RightRingLittle],
        ];
    }
}
