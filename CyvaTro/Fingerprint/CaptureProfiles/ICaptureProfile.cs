/*
 * MEF-exported profile description: a two-finger flag, the supported capture profiles, the
 * fingers, and a default layout given as rows of finger positions.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
    [InheritedExport]
    public interface ICaptureProfile
    {
        bool IsTwoFinger { get; }

        IEnumerable<CaptureProfile> CaptureProfiles { get; }

        FingerPosition[] FingerPositions { get; }
        FingerPosition[][] DefaultRowLayout { get; }
    }
}
