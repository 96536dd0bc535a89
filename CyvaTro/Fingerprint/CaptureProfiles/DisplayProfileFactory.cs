/*
 * Picks a display profile. Create returns the first imported IDisplayProfile whose supported list
 * contains the requested capture profile, and throws InvalidOperationException when none matches.
 * Unlike capture profiles, the scanner's two-finger flag plays no part. One shared instance serves
 * all importers.
 */
using System.ComponentModel.Composition;

using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.DisplayProfiles;

namespace CyvaTro.Fingerprint.CaptureProfiles
{

    [Export(typeof(IDisplayProfileFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DisplayProfileFactory : IDisplayProfileFactory
    {
        [ImportMany(typeof(IDisplayProfile))]
        public IEnumerable<IDisplayProfile> DisplayProfiles { get; set; } = null!;

        public IDisplayProfile Create(CaptureProfile captureProfile)
        {
            foreach (var dp in this.DisplayProfiles)
            {
                if (dp.CaptureProfiles.Contains(captureProfile))
                    return dp;
            }
            throw new InvalidOperationException("The correct display profile class is missing");
        }
    }
}
