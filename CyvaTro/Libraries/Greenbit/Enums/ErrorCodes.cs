namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// These are single result codes, not flags, so compare with equality; Success is zero. Codes
    /// 0x0B to 0x1D and 0x29 to 0xFE are not defined here. Casting one of those numbers yields an
    /// unnamed enum value, so Enum.IsDefined is needed to tell it apart. Exception (0xFF) is
    /// described as app-specific, which keeps it apart from codes describing the scanner or driver.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// No error.
        /// </summary>
        Success = 0x00,

        /// <summary>
        /// Unable to register the driver for USB operations.
        /// </summary>
        UsbDriver = 0x01,

        /// <summary>
        /// Device not found. Possible causes: application error,
        /// driver problem, device powered off, USB driver not properly configured
        /// </summary>
        DeviceNotFound = 0x02,

        /// <summary>
        /// Unable to activate usb thread. Driver error.
        /// </summary>
        UsbThread = 0x03,

        /// <summary>
        /// Wrong Parameter error.
        /// </summary>
        Parameter = 0x04,

        /// <summary>
        /// Unable to set default parameter, the scanner is not properly configured.
        /// </summary>
        ScannerNotConfigured = 0x05,

        /// <summary>
        /// Device not responding due to multiple operations.
        /// </summary>
        DeviceNotResponding = 0x06,

        /// <summary>
        /// Error occurred during scanner communication, maybe due to scarce quality of the USB cable.
        /// </summary>
        ScannerCommunication = 0x07,

        /// <summary>
        /// Device has not option enabled to fulfil the requested operation.
        /// </summary>
        UnavailableOption = 0x08,

        /// <summary>
        /// Internal error, library does not run correctly.
        /// </summary>
        Internal = 0x09,

        /// <summary>
        /// Full speed usb has not been able to setup the device
        /// </summary>
        UsbFullspeedNotSupported = 0x0A,

        /// <summary>
        /// Unable to load a particular library.
        /// </summary>
        SpecificDllNotLoaded = 0x1E,

        /// <summary>
        /// Requested method is not supported.
        /// </summary>
        MethodNotSupported = 0x1F,

        /// <summary>
        /// Wrong object type defined.
        /// </summary>
        ObjectTypeNotSupported = 0x20,

        /// <summary>
        /// Object scan area exceeds boundary(in positive or negative)
        /// </summary>
        ScanAreaNotSupported = 0x21,

        /// <summary>
        /// Acquisition thread activation error
        /// </summary>
        AcquisitionThread = 0x22,

        /// <summary>
        /// Acquisition procedure is already running
        /// </summary>
        AcquisitionAlreadyStarted = 0x23,

        /// <summary>
        /// Analyzed feature is not supported
        /// </summary>
        FeatureNotSupported = 0x24,

        /// <summary>
        /// Current device instance not set
        /// </summary>
        CurrentDevNotSet = 0x25,

        /// <summary>
        /// Memory allocation procedure failed
        /// </summary>
        MemoryAllocation = 0x26,

        /// <summary>
        /// Generic error
        /// </summary>
        Generic = 0x27,

        /// <summary>
        /// Event related to an action which is not acquisition related.
        /// </summary>
        OutsideAcquisition = 0x28,

        /// <summary>
        /// Error specific to the app. Used for indicating a generic error in the app.
        /// </summary>
        Exception = 0xFF
    }
}
