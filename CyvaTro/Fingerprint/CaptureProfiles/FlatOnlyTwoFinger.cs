/*
 * Two-finger form of the Type14Slaps layout. Per hand there is an index-middle pair, a ring-little
 * pair and a plain thumb, six positions with the right hand listed first.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type14Slaps];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle,
            FingerPosition.PlainRightThumb,
            FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainLeftRingLittle,
            FingerPosition.PlainLeftThumb
        ];

        /// <summary>
        /// One row ordered from left ring-little inward to the thumbs, then outward to right
        /// ring-little.
        /// </summary>
        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.PlainLeftRingLittle, FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainLeftThumb, FingerPosition.PlainRightThumb, FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle],
        ];
    }
}
