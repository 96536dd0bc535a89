using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatAndRolls : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.DefaultSD8Capture, CaptureProfile.TemplatesAndMugsCapture];

        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.RightFour, FingerPosition.PlainRightThumb,
            FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle, 
            FingerPosition.LeftFour, FingerPosition.PlainLeftThumb,
            FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle
        ];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle],
            [FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle],
            [FingerPosition.LeftFour, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.RightFour],
        ];
    
    }
}
