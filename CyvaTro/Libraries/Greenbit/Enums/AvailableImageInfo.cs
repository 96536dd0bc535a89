/*
 * One bit per available image detail, so several combine by OR.
 */
using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    [Flags]
    public enum AvailableImageInfo : uint
    {
        FingerprintSize = 1 << 0,
        FingerprintContrast = 1 << 1,
        LowerHalfPalmCompleteness = 1 << 2
    }
}
