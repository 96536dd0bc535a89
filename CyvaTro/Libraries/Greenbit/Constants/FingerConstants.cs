/*
 * Numbers the fingers from thumb to little as 1 to 5 in uint constants.
 */
using CyvaTro.Libraries.Greenbit.Enums;

namespace CyvaTro.Libraries.Greenbit.Constants
{
    internal class FingerConstants
    {
        /// <summary>
        /// Zero means undefined, so a default uint value falls into this case.
        /// </summary>
        public const uint GBFINIMG_FINGER_UNDEFINED  = 0x00u;
        public const uint GBFINIMG_FINGER_THUMB      = 0x01u;
        public const uint GBFINIMG_FINGER_INDEX      = 0x02u;
        public const uint GBFINIMG_FINGER_MIDDLE     = 0x03u;
        public const uint GBFINIMG_FINGER_RING       = 0x04u;
        public const uint GBFINIMG_FINGER_LITTLE     = 0x05u;
    }
}
