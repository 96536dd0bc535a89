/*
 * Two-finger form of the Type04, Type07 and Type14 layout. Each four-finger plain is split into an
 * index-middle pair and a ring-little pair, which gives sixteen positions, eight per hand, right
 * hand first. The rolled fingers match FlatAndRolls.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatAndRollsTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type04, CaptureProfile.Type07, CaptureProfile.Type14];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle, FingerPosition.PlainRightThumb,
            FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle,
            FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainLeftRingLittle, FingerPosition.PlainLeftThumb,
            FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle, 
        ];

        /// <summary>
        /// The first two rows match FlatAndRolls. The plain row has six entries: left ring-little,
        /// left index-middle, left thumb, then right thumb, right index-middle, right ring-little.
        /// The two hands mirror each other around the thumbs.
        /// </summary>
        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.RightThumb, FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle],
            [FingerPosition.LeftThumb, FingerPosition.LeftIndex, FingerPosition.LeftMiddle, FingerPosition.LeftRing, FingerPosition.LeftLittle],
            [FingerPosition.PlainLeftRingLittle, FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle],
        ];
    }
}
