/*
 * Builds an IDisplayProfile for a given capture profile value.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.DisplayProfiles
{
    public interface IDisplayProfileFactory
    {
        IDisplayProfile Create(CaptureProfile captureProfile);
    }
}
