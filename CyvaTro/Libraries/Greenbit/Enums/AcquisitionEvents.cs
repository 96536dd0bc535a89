using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Each event owns one bit, so a single notification can carry several at once. Test with a
    /// mask or HasFlag rather than equality. There is no zero member.
    /// </summary>
    [Flags]
    public enum AcquisitionEvents
    {
        /// <summary>
        /// Acquisition started notification
        /// </summary>
        ScannerStarted = 0x00000001,

        /// <summary>
        /// A fingerprint image has been acquired
        /// </summary>
        ValidFrameAcquired = 0x00000002,

        /// <summary>
        /// End of preview stage (maybe acquisition is finished or parameters are
        /// not enough for full quality acquisition)
        /// </summary>
        PreviewPhaseEnd = 0x00000004,

        /// <summary>
        /// Acquisition has been successfully stopped and there are images to
        /// process and return.
        /// </summary>
        AcquisitionEnd = 0x00000008,

        /// <summary>
        /// An error or a diagnostic message has been generated
        /// </summary>
        AcquisitionError = 0x00000010
    }
}
