/*
 * Byte bit set of absent fingers, thumb excluded; Index plus Little gives 0x09.
 */
using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    [Flags]
    public enum MissingFingers : byte
    {
        None = 0,
        Index = 1 << 0,     // 0x01
        Middle = 1 << 1,    // 0x02
        Ring = 1 << 2,      // 0x04
        Little = 1 << 3,    // 0x08
    }
}
