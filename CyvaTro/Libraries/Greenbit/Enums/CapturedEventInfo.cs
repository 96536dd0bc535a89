using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Describes additional optional information via dedicated flags available
    /// when GBCE_ACQUISITION_END and GBCE_ACQUISITION_ERROR events occur
    /// </summary>
    [Flags]
    public enum CapturedEventInfo
    {
        /// <summary>
        /// Phase of the acquisition, available for GBCE_ACQUISITION_END and
        /// GBCE_ACQUISITION_ERROR events.
        /// </summary>
        AcquisitionPhase = 0x00000001,

        /// <summary>
        /// Acquisition end type, only if GBCE_ACQUISITION_END event occurs.
        /// </summary>
        StopType = 0x00000002,

        /// <summary>
        /// preview Resolution Acquisition end, only if both GBCE_ACQUISITION_END
        /// and GBCE_PREVIEW_PHASE_END events occur.
        /// </summary>
        PreviewRes = 0x00000004,

        /// <summary>
        /// Acquisition timeout has occurred, available for GBCE_ACQUISITION_END.
        /// and GBCE_ACQUISITION_ERROR events. 
        /// </summary>
        AcquisitionTimeout = 0x00000008,
    }
}
