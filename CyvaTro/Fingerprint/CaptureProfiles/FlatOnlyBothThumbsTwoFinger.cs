/*
 * Two-finger form of the both-thumbs slaps layout. Each four-finger slap is split into
 * index-middle and ring-little pairs, and both thumbs are taken together. The five positions are
 * shown in one row, mirrored around PlainBothThumbs in the centre.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class FlatOnlyBothThumbsTwoFinger : ICaptureProfile
    {
        public bool IsTwoFinger => true;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.Type14SlapsBothThumbs];
        public FingerPosition[] FingerPositions =>
        [
            FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle, FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainLeftRingLittle, FingerPosition.PlainBothThumbs
        ];
        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.PlainLeftRingLittle, FingerPosition.PlainLeftIndexMiddle, FingerPosition.PlainBothThumbs, FingerPosition.PlainRightIndexMiddle, FingerPosition.PlainRightRingLittle],
        ];
    }
}
