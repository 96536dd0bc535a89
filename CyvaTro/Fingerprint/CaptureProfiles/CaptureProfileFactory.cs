/*
 * Picks a capture profile. Create returns the first imported ICaptureProfile whose two-finger flag
 * equals the request and whose supported list contains the requested profile. It throws
 * InvalidOperationException when none matches. One shared instance serves all importers.
 */
using System.ComponentModel.Composition;

using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    [Export(typeof(ICaptureProfileFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CaptureProfileFactory : ICaptureProfileFactory
    {
        [ImportMany(typeof(ICaptureProfile))]
        public IEnumerable<ICaptureProfile> CaptureProfiles { get; set; } = null!;

        public ICaptureProfile Create(CaptureProfile captureProfile, bool twoFingerScanner)
        {
            foreach (var cp in CaptureProfiles)
            {
                // Both tests must pass. Of the profiles defined here, Type14Slaps with
                // twoFingerScanner true matches only FlatOnlyTwoFinger.
                if (cp.IsTwoFinger == twoFingerScanner && cp.CaptureProfiles.Contains(captureProfile))
                    return cp;
            }
            throw new InvalidOperationException("The correct capture profile class is missing");
        }
    }
}
