/*
 * Hand codes as uint constants: 0 undefined, 1 left, 2 right, the same values noted on the segment
 * Hand property.
 */
using CyvaTro.Libraries.Greenbit.Enums;

namespace CyvaTro.Libraries.Greenbit.Constants
{
    internal class HandConstants
    {
        public const uint GBFINIMG_HAND_UNDEFINED = 0x00u;
        public const uint GBFINIMG_HAND_LEFT      = 0x01u;
        public const uint GBFINIMG_HAND_RIGHT     = 0x02u;
    }
}
