/*
 * MEF-exported contract giving a display's capture profiles and its finger positions.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.DisplayProfiles
{
    [InheritedExport]
    public interface IDisplayProfile
    {
        IEnumerable<CaptureProfile> CaptureProfiles { get; }

        FingerPosition[] FingerPositions { get; }
    }
}
