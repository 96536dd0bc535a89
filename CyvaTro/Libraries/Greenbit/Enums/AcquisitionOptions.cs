using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Acquisition Options
    /// </summary>
    [Flags]
    public enum AcquisitionOptions : uint
    {
        /// <summary>
        /// Enables/Disables the automatic image capture (available on DactyScan84
        /// device only). See 'Auto-capture' section
        /// </summary>
        AutoCapture = 0x00000001,

        // Roll Acquisition Options
        /// <summary>
        /// Avoid image preview during rolling acquisition
        /// </summary>
        NoRollPreview = 0x00000002,

        /// <summary>
        /// Allow manual roll preview termination on rolling acquisition using
        /// ENTER key
        /// </summary>
        ManualRollPreviewStop = 0x00000004,

        /// <summary>
        /// Define the roll preview display style, if enabled:
        ///         zero - Use standard roll preview layout
        ///         one - Use new roll preview layout which maintains mouse cursor
        ///         movement via dedicated callback
        /// </summary>
        RollPreviewType = 0x00000008,

        /// <summary>
        /// Allow high resolution preview during ROLL ACQUISITION on Multiscan500
        /// and Multiscan1000
        /// </summary>
        FullResPreview = 0x00000010,
        
        /// <summary>
        /// Enables direct roll at plate flat fingers acquisition on Multiscan500
        /// and Multiscan1000
        /// </summary>
        FlatSingleFingerOnRollArea = 0x00000020,

        /// <summary>
        /// Enables some functions like LOWER LEFT ICON REMOVAL and LOWER
        /// RESOLUTION PREVIEW, see the documentation
        /// </summary>
        HighSpeedPreview = 0x00000040,

        /// <summary>
        /// Enables better setting of the roll area section related to the detected
        /// finger position
        /// </summary>
        AdaptRollAreaPosition = 0x00000080,

        /// <summary>
        /// Direct rolling acquisition modes always from right to left
        /// </summary>
        ForceRollToLeft = 0x00000100,

        /// <summary>
        /// Direct rolling acquisition modes always from left to right
        /// </summary>
        ForceRollToRight = 0x00000200,

        /// <summary>
        /// Uses an internal composition algorithm for direct rolling acquisition
        /// instead than the one specified as parameter in
        /// GreenBitAcquisition_Capture()
        /// </summary>
        ExternalRollComposition = 0x00000400
    }
}
