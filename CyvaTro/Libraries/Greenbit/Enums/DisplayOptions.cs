using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Additional options for Display function
    /// </summary>
    [Flags]
    public enum DisplayOptions
    {
        /// <summary>
        /// Display the image with enhanced contrast (Scanners that have this option:
        /// MC500, MC517, DS84 and DS84C)
        /// </summary>
        CustomizedContrast = 0x00000001,

        /// <summary>
        /// Display the image with enhanced completeness, use this option only with
        /// flat images(Scanners that have this option:DS84 and DS84C)
        /// </summary>
        CustomizedCompleteness = 0x00000002,

        /// <summary>
        /// Display particular graphics at the end of acquisition.
        /// On a fingerprint it gives integrity of finger image; in ten fingers
        /// acquisition it gives the complete fingerprint set.
        /// (Scanners that have this option: DS84, DS26, VS3, MS500, MC500 and MSC500)
        /// </summary>
        FinalScreen = 0x00000004
    }
}
