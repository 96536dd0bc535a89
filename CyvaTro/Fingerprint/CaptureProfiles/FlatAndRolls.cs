/*
 * Layout for a scanner that is not two-finger, used for Type04, Type07 and Type14 records. It has
 * fourteen positions, seven per hand with the right hand listed first: the four-finger plain, the
 * plain thumb and the five rolled fingers. Each property builds a new array on every read, so
 * changing a returned array does not affect later reads.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatAndRolls : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type04, CaptureProfile.Type07, CaptureProfile.Type14];

        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightFour, FingerPosition.PlainRightThumb,
            FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle, 
            FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb,
            FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle
        ];

        /// <summary>
        /// Three rows: right rolled fingers from thumb to little, then left rolled fingers from
        /// thumb to little. The third row holds the plain impressions in the order left four, left
        /// thumb, right thumb, right four.
        /// </summary>
        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle],
            [FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle],
            [FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.PlainRightFour],
        ];
    
    }
}
