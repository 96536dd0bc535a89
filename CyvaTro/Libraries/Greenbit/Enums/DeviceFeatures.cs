using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Bits 0 to 15 are each used exactly once with no gaps, so every defined feature fits inside
    /// 0xFFFF. A feature counts as present only when its bit is set. Because one value can hold
    /// many features, test with a mask or HasFlag rather than equality. For example, 0x0000C000 is
    /// HwAntifake | SwAntifake (0x4000 + 0x8000). RollAreaIqs and RollAreaGa share the same
    /// description but are distinct bits and must be checked separately.
    /// </summary>
    [Flags]
    public enum DeviceFeatures : uint
    {
        /// <summary>
        /// Allows multiple USB connection among the same PC and the same GB device
        /// </summary>
        MultipleUsbConnectionsAllowed = 0x00000001,

        /// <summary>
        /// Automatic capture allows you to define two timers and can be blocked
        /// </summary>
        AutoCaptureBlocking = 0x00000002,

        /// <summary>
        /// If it's a 1000dpi device it allows you to use AT LEAST 1000dpi
        /// </summary>
        Resolution1000Dpi = 0x00000004,

        /// <summary>
        /// If supported allows you to rotate received and displayed acquired images
        /// </summary>
        ImageRotation = 0x00000008,

        /// <summary>
        /// if supported allows the user to use memory where permanently save the user's data
        /// example gain
        /// </summary>
        PermanentUserDataStorage = 0x00000010,

        /// <summary>
        /// Allows you to set the FPS on capture parameters
        /// </summary>
        FrameRateSetting = 0x00000020,

        /// <summary>
        /// Allows you to retrieve the firmware information
        /// </summary>
        FwInfoRetrieve = 0x00000040,

        // RollArea
        /// <summary>
        /// Allows you to define a roll area to be used as region oh interest for the input area only for rolling acquisition
        /// </summary>
        RollAreaIqs = 0x00000080,

        /// <summary>
        /// Allows you to define a roll area to be used as region oh interest for the input area only for rolling acquisition
        /// </summary>
        RollAreaGa = 0x00000100,

        /// <summary>
        /// Allows the user to chose between at least 2 image enhancing one for dry skin handling
        /// </summary>
        DrySkinImgEnhance = 0x00000200,

        /// <summary>
        /// Allows the user to use the object's stripe provided by the firmware while rolling acquisition
        /// </summary>
        RollObjectStripe = 0x00000400,

        /// <summary>
        /// If supported allows you to update the background images for flat and rolling also during the acquisition
        /// </summary>
        UpdateBackgroundImage = 0x00000800,

        /// <summary>
        /// Allows you to disable even the block rolling image composition
        /// </summary>
        EnableBlockRollComposition = 0x00001000,

        /// <summary>
        /// If Multiscan500 and Multiscan1000 allows you to use USB3.0 via
        /// - MS500: USB3.0 tape & unofficial board with dedicated formware
        /// - MS1000: USB3.0 tape & official board and dedicated firmware
        /// </summary>
        Usb30Support = 0x00002000,

        /// <summary>
        /// Allows you to support anti-fake fingerprint detections based on HW data
        /// </summary>
        HwAntifake = 0x00004000,

        /// <summary>
        /// Allows you to support anti-fake fingerprint detections based on SW images
        /// </summary>
        SwAntifake = 0x00008000
    }
}
