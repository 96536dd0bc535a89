/*
 * Profile for CaptureProfile.None: a single right index capture on a scanner that is not
 * two-finger, shown as a one-cell row.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
namespace CyvaTro.Fingerprint.CaptureProfiles
{
    internal class SingleFinger : ICaptureProfile
    {
        public bool IsTwoFinger => false;
        public IEnumerable<CaptureProfile> CaptureProfiles => [CaptureProfile.None];
        public FingerPosition[] FingerPositions => [FingerPosition.RightIndex];

        public FingerPosition[][] DefaultRowLayout =>
        [
            [FingerPosition.RightIndex],
        ];
    }
}
