/*
 * Declares managed entry points into the native GBMSAPI.dll scanner library. They are grouped into
 * device settings, acquisition control, frame processing, user data and calibration, on-device
 * signals and LCD screens, and resolution conversion. Each native function reports its outcome as
 * an ErrorCodes return value instead of throwing, and CheckForError at the end turns any result
 * other than Success into an InvalidOperationException. Scalars come back through out parameters,
 * text through caller-sized StringBuilder buffers, and image or user data through raw nint
 * pointers whose unmanaged memory the caller allocates, sizes and frees.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Structs;

// ///////////////////////////////////////////////////////////////
// ///		C# DLLImports for SDK API		/////////////////////
// ///////////////////////////////////////////////////////////////

namespace CyvaTro.Libraries.Greenbit.Sdk;

/// <summary>
/// Contains only extern declarations and one helper, with no fields, so it keeps no managed state.
/// Whatever carries over between calls, such as the selected device or a running acquisition, is
/// held on the native side.
/// </summary>
public static class GreenbitDll
{
    #region Streaming Functions
    // ///////////////////////////////////////////////////////
    // //		Streaming Functions				///
    // ///////////////////////////////////////////////////////
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetScannerLibrariesPath", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes SetScannerLibrariesPath(string path);

    #endregion
    #region General settings functions
    // ///////////////////////////////////////////////////////
    // //		General settings functions			///
    // ///////////////////////////////////////////////////////

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetAttachedDeviceList")]
    public static extern ErrorCodes GetAttachedDeviceList([Out, In]DeviceInfo[] deviceList, out int numberDevicesAttached, out uint errorCode);

    /// <summary>
    /// Pairs with GetAttachedDeviceList above, whose DeviceInfo array is marshaled both in and out:
    /// the caller must allocate it with enough elements beforehand, filled entries are copied back,
    /// and the native count comes back separately. Here the serial number is copied to a
    /// null-terminated ANSI string for the duration of the call only.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetCurrentDevice", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes SetCurrentDevice(DeviceName id, string serialNumber);

    /// <summary>
    /// The StringBuilder must be created with enough Capacity before the call, because the
    /// marshaler gives native code a buffer of exactly that capacity and copies the ANSI text back
    /// up to the first null.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetCurrentDevice", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes GetCurrentDevice(out DeviceName id, StringBuilder serialNumber);

    /// <summary>
    /// Unlike the ANSI string functions in this class, this one uses CharSet.Unicode, so the buffer
    /// holds UTF-16 characters and the builder's capacity counts characters, not bytes.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetDeviceNameAndVersion", CharSet = CharSet.Unicode)]
    public static extern ErrorCodes GetDeviceNameAndVersion(StringBuilder nameAndVersion);

    /// <summary>
    /// The mask is typed as ScannableBiometricTypes here and in GetAvailableImageInfo, but
    /// GetImageSize2 and GetImageSize3 take the object type as a raw uint, so call sites cast
    /// between the two.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetScannableTypes")]
    public static extern ErrorCodes GetScannableTypes(out ScannableBiometricTypes scannableTypesMask);

    /// <summary>
    /// The mask comes back as a plain uint, while StartAcquisition takes a ScanAreas value, so a
    /// cast is needed when feeding one into the other.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetSupportedScanAreas")]
    public static extern ErrorCodes GetSupportedScanAreas(out uint supportedScanAreas);

    /// <summary>
    /// Takes an explicit byte device id, which the parameterless form above lacks.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetSupportedScanAreasByDevice")]
    public static extern ErrorCodes GetSupportedScanAreasByDevice(byte id, out uint supportedScanAreas);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetDeviceFeatures")]
    public static extern ErrorCodes GetDeviceFeatures(out DeviceFeatures deviceFeatures);

    /// <summary>
    /// Takes the roll area standard as a raw uint with no enum type to restrict the accepted
    /// values.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetRollAreaStandard")]
    public static extern ErrorCodes SetRollAreaStandard(uint rollAreaStandard);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetSupportedScanOptions")]
    public static extern ErrorCodes GetSupportedScanOptions(out AcquisitionOptions supportedScanOptions);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetOptionalExternalEquipment")]
    public static extern ErrorCodes GetOptionalExternalEquipment(out OptionalExternalEquipment optionalExternalEquipment);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetAvailableImageInfo")]
    public static extern ErrorCodes GetAvailableImageInfo(ScannableBiometricTypes objectTypeToScan, out AvailableImageInfo availableImageInfo);

    /// <summary>
    /// preview is an int used as a flag, so each call yields either full-resolution or preview
    /// dimensions. GetImageSize3 returns both pairs in one call and also takes an option mask.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetImageSize2")]
    public static extern ErrorCodes GetImageSize2(uint objectTypeToScan, uint scanArea, int preview, out uint imageSizeX, out uint imageSizeY);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetImageSize3")]
    public static extern ErrorCodes GetImageSize3(uint objectTypeToScan, uint optionMask, uint scanArea, out uint fullResImageSizeX, out uint fullResImageSizeY, out uint previewImageSizeX, out uint previewImageSizeY);

    /// <summary>
    /// flatScanArea is a signed int here, while GetCalibrationImageSize2 takes a uint scanArea of
    /// the same kind that SetCalibrationImage and GetCalibrationImage use.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetCalibrationImageSize")]
    public static extern ErrorCodes GetCalibrationImageSize(int flatScanArea, out uint imageSizeX, out uint imageSizeY);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetCalibrationImageSize2")]
    public static extern ErrorCodes GetCalibrationImageSize2(uint scanArea, out uint imageSizeX, out uint imageSizeY);

    /// <summary>
    /// When a buffer size is computed from these two uints, multiply in a wider type. In an
    /// unchecked context 65536u * 65536u wraps to 0 instead of failing.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetMaxImageSize")]
    public static extern ErrorCodes GetMaxImageSize(out uint imageMaxSizeX, out uint imageMaxSizeY);

    /// <summary>
    /// The flag is a byte, marshaled as one byte, unlike the int enable arguments further down; the
    /// two styles are not interchangeable at the call site.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_EnableAutoCaptureBlockForDetectedFakes")]
    public static extern ErrorCodes EnableAutoCaptureBlockForDetectedFakes(byte flag);


    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetDiagnosticFilterForLCD")]
    public static extern ErrorCodes SetDiagnosticFilterForLCD(uint diagnosticToBeFiltered);

    /// <summary>
    /// The hardware and software fake-finger thresholds are separate calls with separate int
    /// values; setting one leaves the other argument untouched on this side.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetHardwareFakeFingerDetectionThreshold")]
    public static extern ErrorCodes SetHardwareFakeFingerDetectionThreshold(int ffdThreshold);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetSoftwareFakeFingerDetectionThreshold")]
    public static extern ErrorCodes SetSoftwareFakeFingerDetectionThreshold(int ffdThreshold);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetSelectImageTimeout")]
    public static extern ErrorCodes SetSelectImageTimeout(uint selectImageTimeout);
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetLowerHalfPalmCompletenessThreshold")]
    public static extern ErrorCodes SetLowerHalfPalmCompletenessThreshold(byte completenessThreshold);

    /// <summary>
    /// The frame rate is a double paired with an option mask and a scan area. SetFrameRateComplete
    /// below takes the same mask and rate but no scan area.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetFrameRate2")]
    public static extern ErrorCodes SetFrameRate2(uint scanArea, uint frameRateOptions, double frameRate);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetFrameRateComplete")]
    public static extern ErrorCodes SetFrameRateComplete(uint frameRateOptions, double frameRate);


    /// <summary>
    /// The out parameters are ordered max, min, default, not min to max, so swapping arguments at a
    /// call site compiles silently but mixes up the range.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetFrameRateRange")]
    public static extern ErrorCodes GetFrameRateRange(uint frameRateOptions, out double maxFrameRate, out double minFrameRate, out double defFrameRate);

    /// <summary>
    /// Adds a byte device id and a scan area to the inputs of GetFrameRateRange, with outputs in
    /// the same max, min, default order.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetFrameRateRange2")]
    public static extern ErrorCodes GetFrameRateRange2(byte deviceId, uint frameRateOptions, uint scanArea, out double maxFrameRate, out double minFrameRate, out double defFrameRate);

    /// <summary>
    /// Both LED switches take an int enable flag, passed as a four-byte value.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_EnableManualLEDControl")]
    public static extern ErrorCodes EnableManualLEDControl(int enable);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_EnableLEDColorSettingDuringAcquisition")]
    public static extern ErrorCodes EnableLEDColorSettingDuringAcquisition(int enable);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetImageRotation")]
    public static extern ErrorCodes SetImageRotation(int imageRotation);

    /// <summary>
    /// Takes a byte enable flag where the neighbouring switches take an int.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_EnableDrySkinImgEnhance")]
    public static extern ErrorCodes EnableDrySkinImgEnhance(byte enable);

    /// <summary>
    /// The roll stripe switch is set per scan area, while block composition below is a single int
    /// flag with no area argument.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_EnableRollStripeAcquisition")]
    public static extern ErrorCodes EnableRollStripeAcquisition(uint scanArea, int enable);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_EnableBlockComposition")]
    public static extern ErrorCodes EnableBlockComposition(int enable);

    #endregion
    #region Acquisition Control Functions
    // ///////////////////////////////////////////////////////
    // //		Acquisition control functions		///
    // ///////////////////////////////////////////////////////

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_StartAcquisition2")]
    public static extern ErrorCodes StartAcquisition(ScannableObject scannableObject, AcquisitionOptions acquisitionOptions, ScanAreas scanArea, AcquisitionEventsManagerCallback acquisitionEventsManagerCallbackPtr, nint acquisitionEventsManagerParameters, DisplayOptions displayOptionMask, byte contrastLimitToDisplay, byte completenessLimitToDisplay);

    /// <summary>
    /// Has no arguments and returns only an ErrorCodes result, so the outcome is visible only
    /// through CheckForError or an explicit comparison.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_StopPreview")]
    public static extern ErrorCodes StopPreview();

    /// <summary>
    /// The AcquisitionEventsManagerCallback delegate passed to StartAcquisition above must stay
    /// referenced from managed code until no further native calls to it can arrive. The marshaled
    /// function pointer is valid only while the delegate object is alive, and the garbage collector
    /// does not see native references.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_StopAcquisition")]
    public static extern ErrorCodes StopAcquisition();

    /// <summary>
    /// Width and height are unsigned here; GetClippingRegionPosition reports position as signed
    /// ints and size as uints, so the two halves of a region use different types.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetClippingRegionSize")]
    public static extern ErrorCodes SetClippingRegionSize(uint width, uint height);

    /// <summary>
    /// The sensitivity value travels as a raw pointer beside parameterType. The caller chooses and
    /// allocates the pointed-to data and must keep it valid for the whole call. The roll variant
    /// below uses the same pointer convention without a scan area.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetDiagnosticSensitivity2")]
    public static extern ErrorCodes SetDiagnosticSensitivity2(uint flatScanArea, int parameterType, nint parameterValuePtr);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_SetDiagnosticSensitivity")]
    public static extern ErrorCodes SetRollDiagnosticSensitivity(int parameterType, nint parameterValuePtr);

    /// <summary>
    /// Timeout is a uint with no unit encoded in the type.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_SetPreviewTimeout")]
    public static extern ErrorCodes SetPreviewTimeout(uint timeout);
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_SetArtefactCleaningDepth")]
    public static extern ErrorCodes SetArtifactCleaningDepth(byte artifactCleaningDepth);

    /// <summary>
    /// The bool has no MarshalAs attribute, so it uses the default four-byte Win32 BOOL form rather
    /// than a single byte.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LED_BlinkDuringAcquisition")]
    public static extern ErrorCodes BlinkDuringAcquisition(bool blink);

    /// <summary>
    /// Both percentages come back as bytes, so each fits in 0–255.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetDryWetFingerAreaPercent")]
    public static extern ErrorCodes GetDryWetFingerAreaPercent(out byte dry, out byte wet);

    /// <summary>
    /// The phase is reported as a raw int, not an enum, so callers compare it against numeric
    /// values.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetAutoCapturePhase")]
    public static extern ErrorCodes GetAutoCapturePhase(out int acquisitionPhase);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetAutoCaptureBlocking")]
    public static extern ErrorCodes SetAutoCaptureBlocking(int blocking);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetFingerprintContrast")]
    public static extern ErrorCodes GetFingerprintContrast(out byte contrast);

    /// <summary>
    /// Size is a uint, while contrast and palm completeness around it are bytes.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetFingerprintSize")]
    public static extern ErrorCodes GetFingerprintSize(out uint fingerprintSize);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetLowerHalfPalmCompleteness")]
    public static extern ErrorCodes GetLowerHalfPalmCompleteness(out byte lowerHalfPalmCompleteness);

    /// <summary>
    /// Position is reported as signed ints and size as uints, matching the sign split of
    /// SetClippingRegionSize.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetClippingRegionPosition")]
    public static extern ErrorCodes GetClippingRegionPosition(out int clippingRegionPosX, out int clippingRegionPosY, out uint clippingRegionSizeX, out uint clippingRegionSizeY);

    /// <summary>
    /// Returns the stripe's left and right x coordinates as signed ints.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_GetCurrentStripeCoord")]
    public static extern ErrorCodes ROLL_GetCurrentStripeCoord(out int leftX, out int rightX);

    #endregion
    #region Processing Functions
    // ///////////////////////////////////////////////////////
    // //		Processing Functions				///
    // ///////////////////////////////////////////////////////

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_UpdateBackgroundImage")]
    public static extern ErrorCodes UpdateBackgroundImage(nint framePtr, out uint diagnostic);


    /// <summary>
    /// Returns a flag and a diagnostic without any image argument, while the software check below
    /// needs the image pointer and its dimensions.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_HardwareFakeFingerDetection")]
    public static extern ErrorCodes HardwareFakeFingerDetection(out int ffdFlag, out uint ffdDiagnostic);

    /// <summary>
    /// sizeX and sizeY are signed ints here, unlike the uint sizes returned by GetImageSize2 and
    /// GetImageSize3, so converted values must fit in int.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SoftwareFakeFingerDetection")]
    public static extern ErrorCodes SoftwareFakeFingerDetection(nint img, int sizeX, int sizeY, out int ffdFlag);

    /// <summary>
    /// A byte array is blittable, so the marshaler pins it and native code works on the managed
    /// buffer itself. Changes made during the call are visible in the array afterwards, and its
    /// length must match the frame the native side expects, since no size is passed.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ImageFinalization")]
    public static extern ErrorCodes ImageFinalization(byte[] frameToFinalize);

    /// <summary>
    /// Takes two separate raw pointers, so the caller provides both the monochrome input and a
    /// preallocated colour output. Dimensions are given only for the input, and the three doubles
    /// are the red, green and blue coefficients in that order.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ColorReconstructionInbyteArray")]
    public static extern ErrorCodes ColorReconstructionInbyteArray(nint monochromeImage, int sizeX, int sizeY, nint colorImage, double redKoef, double greenKoef, double blueKoef);

    /// <summary>
    /// Acquired and lost frame counts come back together from one call.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetFrameStatistic")]
    public static extern ErrorCodes GetFrameStatistic(out uint acquiredFrames, out uint lostFrames);

    /// <summary>
    /// markerFrame and notWipedArtifactFrame are passed by ref, so a pointer value goes in and a
    /// possibly changed one comes back. The second form also returns the image dimensions.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_GetCompositeImageInfo")]
    public static extern ErrorCodes ROLL_GetCompositeImageInfo(out uint rolledArtifactSize, ref nint markerFrame, ref nint notWipedArtifactFrame, out uint compositeFingerprintSize, out byte compositeFingerprintContrast, out uint flatFingerprintSize);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ROLL_GetCompositeImageInfo2")]
    public static extern ErrorCodes ROLL_GetCompositeImageInfo2(out uint rolledArtifactSize, ref nint markerFrame, ref nint notWipedArtifactFrame, out uint compositeFingerprintSize, out byte compositeFingerprintContrast, out uint flatFingerprintSize, out uint imageSizeX, out uint imageSizeY);

    #endregion
    #region Wrapped Dll Functions settings functions
    // ///////////////////////////////////////////////////////
    // //		Wrapped dll functions				///
    // ///////////////////////////////////////////////////////

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetUserDataSize")]
    public static extern ErrorCodes GetUserDataSize(out int userDataSize);
    /// <summary>
    /// Address and size are uints, while GetUserDataSize above reports an int, so the size needs a
    /// conversion. The data pointer must reference at least size bytes of caller-owned unmanaged
    /// memory.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ReadUserData")]
    public static extern ErrorCodes ReadUserData(uint address, uint size, nint data);
    /// <summary>
    /// Writes size bytes from the caller's unmanaged buffer starting at address, following the same
    /// sizing rule as ReadUserData.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_WriteUserData")]
    public static extern ErrorCodes WriteUserData(uint address, uint size, nint data);

    /// <summary>
    /// No buffer length travels with the pointer, so sizing the calibration image memory is
    /// entirely the caller's responsibility.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetCalibrationImage2")]
    public static extern ErrorCodes SetCalibrationImage(uint scanArea, nint calibrationImage);

    /// <summary>
    /// Fills the caller's buffer through the pointer and returns a separate uint diagnostic
    /// alongside the ErrorCodes result.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetCalibrationImage2")]
    public static extern ErrorCodes GetCalibrationImage(uint scanArea, nint calibrationImage, out uint calibrationDiagnostic);

    /// <summary>
    /// The version arrives as four separate bytes, and the library name fills a caller-sized ANSI
    /// StringBuilder, as with GetCurrentDevice.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetUnderlyingLibraryDllVersion", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes GetUnderlyingLibraryDllVersion(out byte versionField1, out byte versionField2, out byte versionField3, out byte versionField4, StringBuilder lowLevelDllName);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetUSBErrorCode")]
    public static extern ErrorCodes GetUSBErrorCode(out uint usbErrorCode);

    /// <summary>
    /// Both statistics come back as raw uints with no conversion on this side.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_GetScannerStatistics")]
    public static extern ErrorCodes GetScannerStatistics(out uint counter, out uint productionDate);

    #endregion
    #region VUI functions
    // ///////////////////////////////////////////////////////
    // //		VUI functions				///
    // ///////////////////////////////////////////////////////


    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_Sound")]
    public static extern ErrorCodes Sound(byte tone, byte duration, byte iterations);

    /// <summary>
    /// The indicator selection is a uint mask, so several indicators can be addressed in one call.
    /// Color and blink are plain ints. Sound, declared above, takes tone, duration and iteration
    /// count as bytes, limiting each to 0–255.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_SetFingerIndicatorVUIState")]
    public static extern ErrorCodes SetFingerIndicatorVuiState(uint indicatorMask, int color, int blink);

    /// <summary>
    /// The pedal state is a single byte read once per call, so callers that watch the pedal must
    /// call it repeatedly.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_CheckPedalState")]
    public static extern ErrorCodes CheckPedalState(out byte pedalState);


    // /**********************/
    // /** LCD Interface	Functions		*/
    // /**********************/

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetLanguage", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes SetLanguage(string iso639Lang);

    /// <summary>
    /// SetLanguage above passes its code as an ANSI string copy. This call returns a
    /// DisplayFeatures value through its out parameter, whatever the parameter's name suggests.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_GetLcdFeatures")]
    public static extern ErrorCodes GetLcdFeatures(out DisplayFeatures completenessIntermediateLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetLogoScreen")]
    public static extern ErrorCodes SetLogoScreen();

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetScannedObject")]
    public static extern ErrorCodes SetScannedObject(uint objToScan);

    /// <summary>
    /// Both the preloaded message and its screen area are selected by byte values rather than text.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetPreloadedMessageOnStopScreen")]
    public static extern ErrorCodes SetPreloadedMessageOnStopScreen(byte messageToSet, byte messageArea);

    /// <summary>
    /// The message text is marshaled as ANSI, so characters outside the current ANSI code page do
    /// not survive the conversion.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCustomerMessageOnStopScreen", CharSet = CharSet.Ansi)]
    public static extern ErrorCodes SetCustomerMessageOnStopScreen(string messageToSet, byte messageToSetType);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_EnableOKButtonOnStopScreen")]
    public static extern ErrorCodes EnableOKButtonOnStopScreen();

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetQualityOnStopScreen")]
    public static extern ErrorCodes SetQualityOnStopScreen(byte quality);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetArtefactOnStopScreen")]
    public static extern ErrorCodes SetArtifactOnStopScreen(int artifact);

    /// <summary>
    /// The quality limit is a byte, while the artifact limit below is an int. Both take a byte
    /// direction argument.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetQualityLimitOnStopScreen")]
    public static extern ErrorCodes SetQualityLimitOnStopScreen(byte qualityLimit, byte direction);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetArtefactLimitOnStopScreen")]
    public static extern ErrorCodes SetArtifactLimitOnStopScreen(int artifactLimit, byte direction);

    /// <summary>
    /// Takes exactly four segment bytes, one per parameter.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetSegmentationOnStopScreen")]
    public static extern ErrorCodes SetSegmentationOnStopScreen(byte seg1, byte seg2, byte seg3, byte seg4);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_EnableStartButtonOnLogoScreen")]
    public static extern ErrorCodes EnableStartButtonOnLogoScreen();

    /// <summary>
    /// Returns the pressed button as a byte code read once per call, so detecting a press requires
    /// repeated calls.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_GetPressedButton")]
    public static extern ErrorCodes GetPressedButton(out byte pressedButton);

    /// <summary>
    /// Intermediate limits for the acquisition screen are set separately from the OnStopScreen
    /// intermediate limits further down.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCompletenessIntermediateLimit")]
    public static extern ErrorCodes SetCompletenessIntermediateLimit(byte completenessIntermediateLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetContrastIntermediateLimit")]
    public static extern ErrorCodes SetContrastIntermediateLimit(byte contrastIntermediateLimit);

    /// <summary>
    /// Contrast and completeness values for the acquisition screen and the stop screen are set
    /// through separate calls.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetContrastValueOnAcquisitionScreen")]
    public static extern ErrorCodes SetContrastValueOnAcquisitionScreen(byte contrastValue);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCompletenessValueOnAcquisitionScreen")]
    public static extern ErrorCodes SetCompletenessValueOnAcquisitionScreen(byte completenessValue);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetContrastValueOnStopScreen")]
    public static extern ErrorCodes SetContrastValueOnStopScreen(byte contrastValue);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCompletenessValueOnStopScreen")]
    public static extern ErrorCodes SetCompletenessValueOnStopScreen(byte completenessValue);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetContrastLimitOnStopScreen")]
    public static extern ErrorCodes SetContrastLimitOnStopScreen(byte contrastLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCompletenessLimitOnStopScreen")]
    public static extern ErrorCodes SetCompletenessLimitOnStopScreen(byte completenessLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetQualityIntermediateLimitOnStopScreen")]
    public static extern ErrorCodes SetQualityIntermediateLimitOnStopScreen(byte qualityIntermediateLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen")]
    public static extern ErrorCodes SetArtifactIntermediateLimitOnStopScreen(int artifactIntermediateLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetContrastIntermediateLimitOnStopScreen")]
    public static extern ErrorCodes SetContrastIntermediateLimitOnStopScreen(byte contrastIntermediateLimit);

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen")]
    public static extern ErrorCodes SetCompletenessIntermediateLimitOnStopScreen(byte completenessIntermediateLimit);

    /// <summary>
    /// Takes a byte diagnostic code to show as an icon.
    /// </summary>
    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen")]
    public static extern ErrorCodes SetWetDryFingerDiagnosticIconOnStopScreen(byte diagMessageToVisualize);

    #endregion
    #region Converter Functions
    // ///////////////////////////////////////////////////////
    // //		Converter functions				///
    // ///////////////////////////////////////////////////////

    [DllImport("GBMSAPI.dll", EntryPoint = "GBMSAPI_ConvertImageFrom1000to500DPI")]
    public static extern ErrorCodes ConvertImageFrom1000to500DPI(nint input1000DpiFrame, nint output500DpiFrame, uint inputSizeX, uint inputSizeY);

    #endregion

    /// <summary>
    /// Checks the result of a call to the native library, throwing an exception if the call failed.
    /// </summary>
    /// <param name="error">The result code returned by the native call.</param>
    public static void CheckForError(ErrorCodes error)
    {
        // Success is the only result that passes without an exception; every other ErrorCodes
        // value throws, including ones this class never returns by name.
        if (error != ErrorCodes.Success)
        {
            // The exception message is the result's ToString text, so the failing code can be read
            // from the message, though no numeric code or call name is attached.
            throw new InvalidOperationException(error.ToString());
        }
    }
}
