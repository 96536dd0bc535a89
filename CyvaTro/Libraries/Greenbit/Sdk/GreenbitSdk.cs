/*
 * Wraps the native scanner functions exposed by GreenbitDll as instance methods, so callers work
 * with managed types such as Size, Rectangle, DateTime, bool and string arrays instead of out
 * parameters and raw integers. Nearly every method makes one GreenbitDll call and hands its return
 * code to GreenbitDll.CheckForError. Initialize picks the first attached device and stores it in a
 * static field that Model, SerialNo, IsOldScanner and SetCurrentDevice read, so it must run first
 * for those to report a device. StartAcquisition and CanScanObject share one mapping path:
 * scannable object to biometric type, then biometric type to scan area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Properties;
using CyvaTro.Libraries.Greenbit.Structs;

namespace CyvaTro.Libraries.Greenbit.Sdk;

/// <summary>
/// The only state is the static device field, so every instance sees the same selected device, and
/// calling Initialize on one instance changes it for all.
/// </summary>
public class GreenbitSdk
{
    /// <summary>
    /// Null until Initialize finds at least one device; later Initialize calls overwrite it with
    /// whatever device is listed first at that time.
    /// </summary>
    private static DeviceInfo? _currentDevice;

    /// <summary>
    /// Records the first listed device but does not pass it to the library; SetCurrentDevice sends
    /// its id and serial number. With no devices attached it throws InvalidOperationException with
    /// a localized message and leaves any earlier selection in place.
    /// </summary>
    public void Initialize()
    {
        var deviceInfoList = GetAttachedDeviceList();
        if (deviceInfoList.Length == 0)
        {
            throw new InvalidOperationException(CyvaTro.Fingerprint.Properties.Resources.ScannerCouldNotBeInitialized);
        }

        _currentDevice = deviceInfoList[0];
    }

    /// <summary>
    /// Before Initialize the device id is null, so GetDeviceName returns "Device Not Initialized"
    /// instead of throwing.
    /// </summary>
    public string Model => GetDeviceName(_currentDevice?.DeviceId);
    /// <summary>
    /// Null until Initialize has stored a device.
    /// </summary>
    public string? SerialNo => _currentDevice?.SerialNumber;

    /// <summary>
    /// Allocates a fixed array of DeviceInfo.MaxDevices entries for the library to fill, then
    /// copies only the first nDevices of them. If the library reports 2 devices, entries 0 and 1
    /// are returned and the rest of the buffer is dropped; with 0 devices the result is an empty
    /// array. The third out value is discarded.
    /// </summary>
    public DeviceInfo[] GetAttachedDeviceList()
    {
        var deviceInfos = new DeviceInfo[DeviceInfo.MaxDevices];
        GreenbitDll.CheckForError(GreenbitDll.GetAttachedDeviceList(deviceInfos, out var nDevices, out _));
        var retList = new List<DeviceInfo>();
        for (var i = 0; i < nDevices; i++)
        {
            retList.Add(deviceInfos[i]);
        }

        return retList.ToArray();
    }

    /// <summary>
    /// Does nothing when Initialize has not stored a device, so calling it too early raises no
    /// error and selects nothing.
    /// </summary>
    public void SetCurrentDevice()
    {
        if (_currentDevice != null)
        {
            GreenbitDll.CheckForError(GreenbitDll.SetCurrentDevice(
                _currentDevice.Value.DeviceId,
                _currentDevice.Value.SerialNumber));
        }
    }

    /// <summary>
    /// Reads back the selection held by the library rather than the static field. The StringBuilder
    /// with capacity 21 is the buffer the library writes the serial number into.
    /// </summary>
    public DeviceInfo GetCurrentDevice()
    {
        var currentSerialNumber = new StringBuilder(21);
        GreenbitDll.GetCurrentDevice(out var currentId, currentSerialNumber);
        return new DeviceInfo { DeviceId = currentId, SerialNumber = currentSerialNumber.ToString() };
    }

    /// <summary>
    /// The 512-character StringBuilder is the output buffer for the name and version text.
    /// </summary>
    public string GetDeviceNameAndVersion()
    {
        var deviceNameAndVersion = new StringBuilder(512);
        GreenbitDll.GetDeviceNameAndVersion(deviceNameAndVersion);
        return deviceNameAndVersion.ToString();
    }

    /// <summary>
    /// Treats the production date as a count of seconds after 1 January 1970 and adds it to that
    /// date; for example 86400 gives 2 January 1970. The DateTime has Unspecified kind. The usage
    /// count from the same call is discarded here.
    /// </summary>
    public DateTime GetProductionDate()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetScannerStatistics(out _, out var productionDate));
        return new DateTime(1970, 1, 1).Add(TimeSpan.FromSeconds((long)productionDate));
    }

    /// <summary>
    /// Makes the same statistics call as GetProductionDate but keeps only the usage count.
    /// </summary>
    public uint GetUsageCount()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetScannerStatistics(out var usage, out _));
        return usage;
    }

    public DeviceFeatures GetDeviceFeatures()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetDeviceFeatures(out var deviceFeatures));
        return deviceFeatures;
    }

    public void CloseAllDevices()
    {
    }

    public void ExitAllDevices()
    {
    }


    /// <summary>
    /// The preview flag is sent as 1 or 0, and the unsigned width and height from the library are
    /// cast to int for Size.
    /// </summary>
    public Size GetImageSize(uint objectTypeToScan, uint scanArea, bool preview)
    {
        GreenbitDll.CheckForError(GreenbitDll.GetImageSize2(
            objectTypeToScan,
            scanArea,
            preview ? 1 : 0,
            out var width, out var height));
        return new Size((int)width, (int)height);
    }

    /// <summary>
    /// Size holds ints, so width and height are cast to uint before the call.
    /// </summary>
    public void SetClippingRegionSize(Size size)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetClippingRegionSize((uint)size.Width, (uint)size.Height));
    }

    /// <summary>
    /// The pointer is passed as is; the caller owns the memory it points to and must keep it valid
    /// during the call. The parameterType decides how the library reads that memory.
    /// </summary>
    public void SetDiagnosticSensitivity(uint scanArea, int parameterType, IntPtr parameterValuePtr)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetDiagnosticSensitivity2(scanArea, parameterType, parameterValuePtr));
    }

    /// <summary>
    /// Same pointer rules as SetDiagnosticSensitivity, without a scan area argument.
    /// </summary>
    public void SetRollDiagnosticSensitivity(int parameterType, IntPtr parameterValuePtr)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetRollDiagnosticSensitivity(parameterType, parameterValuePtr));
    }

    public void SetPreviewTimeout(uint timeout)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetPreviewTimeout(timeout));
    }

    public void SetArtifactCleaningDepth(byte artifactCleaningDepth)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetArtifactCleaningDepth(artifactCleaningDepth));
    }

    public void EnableAutoCaptureBlockForDetectedFakes(byte flag)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableAutoCaptureBlockForDetectedFakes(flag));
    }

    public void SetDiagnosticFilterForLcd(uint diagnosticToBeFiltered)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetDiagnosticFilterForLCD(diagnosticToBeFiltered));
    }

    public void SetHardwareFakeFingerDetectionThreshold(int ffdThreshold)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetHardwareFakeFingerDetectionThreshold(ffdThreshold));
    }

    public void SetSoftwareFakeFingerDetectionThreshold(int ffdThreshold)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetSoftwareFakeFingerDetectionThreshold(ffdThreshold));
    }

    public void SetSelectImageTimeout(uint selectImageTimeout)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetSelectImageTimeout(selectImageTimeout));
    }

    public void SetLowerHalfPalmCompletenessThreshold(byte completenessThreshold)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetLowerHalfPalmCompletenessThreshold(completenessThreshold));
    }

    public void SetFrameRate(uint scanArea, uint frameRateOptions, double frameRate)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetFrameRate2(scanArea, frameRateOptions, frameRate));
    }

    public void SetFrameRateComplete(uint frameRateOptions, double frameRate)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetFrameRateComplete(frameRateOptions, frameRate));
    }

    /// <summary>
    /// The library takes an int flag, so true is sent as 1 and false as 0.
    /// </summary>
    public void EnableManualLedControl(bool enable)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableManualLEDControl(enable ? 1 : 0));
    }

    public void EnableLedColorSettingDuringAcquisition(bool enable)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableLEDColorSettingDuringAcquisition(enable ? 1 : 0));
    }

    public void SetImageRotation(int imageRotation)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetImageRotation(imageRotation));
    }

    /// <summary>
    /// This call takes a byte flag, so the 1 or 0 is cast to byte.
    /// </summary>
    public void EnableDrySkinImgEnhance(bool enable)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableDrySkinImgEnhance((byte)(enable ? 1 : 0)));
    }

    /// <summary>
    /// The setting is sent together with the scan area it applies to, as 1 or 0.
    /// </summary>
    public void EnableRollStripeAcquisition(uint scanArea, bool enable)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableRollStripeAcquisition(scanArea, enable ? 1 : 0));
    }

    public void EnableBlockComposition(bool enable)
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableBlockComposition(enable ? 1 : 0));
    }

    /// <summary>
    /// The result is a flags value; one device can report several biometric types at once.
    /// </summary>
    public ScannableBiometricTypes GetScannableTypes()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetScannableTypes(out var scannableTypes));
        return scannableTypes;
    }

    /// <summary>
    /// Tests each flag in a fixed order and adds one localized resource string per set flag, so the
    /// list order never depends on the flag values. For example FlatSingleFinger plus FlatSlap4
    /// gives the FlatSingleFinger text followed by the Flat4Slap text. A device with no known flags
    /// yields an empty array.
    /// </summary>
    public string[] GetScannableTypesList()
    {
        var retList = new List<string>();
        var scannableTypes = GetScannableTypes();
        if ((scannableTypes & ScannableBiometricTypes.RollSingleFinger) != 0)
        {
            retList.Add(Resources.RollSingleFinger);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatSingleFinger) != 0)
        {
            retList.Add(Resources.FlatSingleFinger);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatSlap4) != 0)
        {
            retList.Add(Resources.Flat4Slap);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatSlap2) != 0)
        {
            retList.Add(Resources.Flat2Slap);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatThumbs2) != 0)
        {
            retList.Add(Resources.Flat2Thumbs);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatIndexes2) != 0)
        {
            retList.Add(Resources.Flat2Indexes);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatLowerHalfPalm) != 0)
        {
            retList.Add(Resources.FlatLowerHalfPalm);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatUpperHalfPalm) != 0)
        {
            retList.Add(Resources.FlatUpperHalfPalm);
        }

        if ((scannableTypes & ScannableBiometricTypes.FlatWriterPalm) != 0)
        {
            retList.Add(Resources.FlatWritersPalm);
        }

        if ((scannableTypes & ScannableBiometricTypes.Photo) != 0)
        {
            retList.Add(Resources.Photo);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledHypothenar) != 0)
        {
            retList.Add(Resources.RolledHypothenar);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledThenar) != 0)
        {
            retList.Add(Resources.RolledThenar);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledJoint) != 0)
        {
            retList.Add(Resources.RolledJoint);
        }

        if ((scannableTypes & ScannableBiometricTypes.PlainJointRightSide) != 0)
        {
            retList.Add(Resources.PlainJointRightSide);
        }

        if ((scannableTypes & ScannableBiometricTypes.PlainJointLeftSide) != 0)
        {
            retList.Add(Resources.PlainJointLeftSide);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledJointCenter) != 0)
        {
            retList.Add(Resources.RolledJointCenter);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledTip) != 0)
        {
            retList.Add(Resources.RolledTip);
        }

        // The RolledUp flag is listed with the RolledTop resource string.
        if ((scannableTypes & ScannableBiometricTypes.RolledUp) != 0)
        {
            retList.Add(Resources.RolledTop);
        }

        if ((scannableTypes & ScannableBiometricTypes.RolledDown) != 0)
        {
            retList.Add(Resources.RolledDown);
        }

        return retList.ToArray();
    }

    /// <summary>
    /// Returns the library's scan area value unchanged as a uint.
    /// </summary>
    public uint GetSupportedScanAreas()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetSupportedScanAreas(out var scanAreas));
        return scanAreas;
    }

    /// <summary>
    /// Same as GetSupportedScanAreas but for the device id given, which need not be the selected
    /// device.
    /// </summary>
    public uint GetSupportedScanAreasByDevice(byte deviceId)
    {
        GreenbitDll.CheckForError(GreenbitDll.GetSupportedScanAreasByDevice(deviceId, out var scanAreas));
        return scanAreas;
    }

    public void SetRollAreaStandard(uint rollAreaStandard)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetRollAreaStandard(rollAreaStandard));
    }

    public AcquisitionOptions GetSupportedScanOptions()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetSupportedScanOptions(out var scanOptions));
        return scanOptions;
    }

    public OptionalExternalEquipment GetOptionalExternalEquipment()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetOptionalExternalEquipment(out var externalEquipment));
        return externalEquipment;
    }

    public AvailableImageInfo GetAvailableImageInfo(ScannableBiometricTypes biometricType)
    {
        GreenbitDll.CheckForError(GreenbitDll.GetAvailableImageInfo(biometricType, out var availableImageInfo));
        return availableImageInfo;
    }

    /// <summary>
    /// Unsigned width and height are cast to int for Size, as in GetImageSize.
    /// </summary>
    public Size GetCalibrationImageSize(uint scanArea)
    {
        GreenbitDll.CheckForError(GreenbitDll.GetCalibrationImageSize2(scanArea, out var width, out var height));
        return new Size((int)width, (int)height);
    }

    public Size GetMaxImageSize()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetMaxImageSize(out var width, out var height));
        return new Size((int)width, (int)height);
    }

    public void StopPreview()
    {
        GreenbitDll.CheckForError(GreenbitDll.StopPreview());
    }

    public void StopAcquisition()
    {
        GreenbitDll.CheckForError(GreenbitDll.StopAcquisition());
    }

    public void BlinkDuringAcquisition(bool blink)
    {
        GreenbitDll.CheckForError(GreenbitDll.BlinkDuringAcquisition(blink));
    }

    /// <summary>
    /// Both percentages are written straight into the caller's out variables by the library.
    /// </summary>
    public void GetDryWetFingerAreaPercent(out byte dry, out byte wet)
    {
        GreenbitDll.CheckForError(GreenbitDll.GetDryWetFingerAreaPercent(out dry, out wet));
    }

    public int GetAutoCapturePhase()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetAutoCapturePhase(out var autoCapturePhase));
        return autoCapturePhase;
    }

    /// <summary>
    /// Sends blocking as 1 or 0; the return value of this call is not passed to CheckForError.
    /// </summary>
    public void SetAutoCaptureBlocking(bool blocking)
    {
        GreenbitDll.SetAutoCaptureBlocking(blocking ? 1 : 0);
    }

    public byte GetFingerprintContrast()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetFingerprintContrast(out var fingerprintContrast));
        return fingerprintContrast;
    }

    public uint GetFingerprintSize()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetFingerprintSize(out var fingerprintSize));
        return fingerprintSize;
    }

    public byte GetLowerHalfPalmCompleteness()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetLowerHalfPalmCompleteness(out var completeness));
        return completeness;
    }

    /// <summary>
    /// The position comes back as ints and the size as unsigned values, which are cast to int for
    /// Rectangle.
    /// </summary>
    public Rectangle GetClippingRegionPosition()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetClippingRegionPosition(out var posX, out var posY, out var width,
            out var height));
        return new Rectangle(posX, posY, (int)width, (int)height);
    }

    /// <summary>
    /// Static, since it uses neither the instance nor the stored device.
    /// </summary>
    public static void Sound(byte tone, byte duration, byte iterations)
    {
        GreenbitDll.CheckForError(GreenbitDll.Sound(tone, duration, iterations));
    }

    public void SetFingerIndicatorVuiState(uint indicatorMask, int color, bool blink)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetFingerIndicatorVuiState(indicatorMask, color, blink ? 1 : 0));
    }

    /// <summary>
    /// Any nonzero pedal state from the library counts as true.
    /// </summary>
    public bool CheckPedalState()
    {
        GreenbitDll.CheckForError(GreenbitDll.CheckPedalState(out var pedalState));
        return pedalState != 0;
    }

    public void SetLanguage(string iso639Lang)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetLanguage(iso639Lang));
    }

    public DisplayFeatures GetLcdFeatures()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetLcdFeatures(out var lcdFeatures));
        return lcdFeatures;
    }

    public void SetLogoScreen()
    {
        GreenbitDll.CheckForError(GreenbitDll.SetLogoScreen());
    }

    public void SetScannedObject(uint objToScan)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetScannedObject(objToScan));
    }

    public void SetPreloadedMessageOnStopScreen(byte messageToSet, byte messageArea)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetPreloadedMessageOnStopScreen(messageToSet, messageArea));
    }

    public void SetCustomerMessageOnStopScreen(string message, byte messageType)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCustomerMessageOnStopScreen(message, messageType));
    }

    public void EnableOkButtonOnStopScreen()
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableOKButtonOnStopScreen());
    }

    public void SetQualityLimitOnStopScreen(byte qualityLimit, byte direction)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetQualityLimitOnStopScreen(qualityLimit, direction));
    }

    public void SetQualityIntermediateLimitOnStopScreen(byte quality)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetQualityIntermediateLimitOnStopScreen(quality));
    }

    public void SetQualityOnStopScreen(byte quality)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetQualityOnStopScreen(quality));
    }

    public void SetArtifactLimitOnStopScreen(int artifactLimit, byte direction)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetArtifactLimitOnStopScreen(artifactLimit, direction));
    }

    public void SetArtefactIntermediateLimitOnStopScreen(int artifactLimit)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetArtifactIntermediateLimitOnStopScreen(artifactLimit));
    }

    public void SetArtifactOnStopScreen(int artifact)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetArtifactOnStopScreen(artifact));
    }

    public void SetSegmentationOnStopScreen(byte seg1, byte seg2, byte seg3, byte seg4)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetSegmentationOnStopScreen(seg1, seg2, seg3, seg4));
    }

    public void EnableStartButtonOnLogoScreen()
    {
        GreenbitDll.CheckForError(GreenbitDll.EnableStartButtonOnLogoScreen());
    }

    public byte GetPressedButton()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetPressedButton(out var button));
        return button;
    }

    public void SetContrastIntermediateLimit(byte contrast)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetContrastIntermediateLimit(contrast));
    }

    public void SetContrastValueOnAcquisitionScreen(byte contrast)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetContrastValueOnAcquisitionScreen(contrast));
    }

    public void SetCompletenessIntermediateLimit(byte completeness)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCompletenessIntermediateLimit(completeness));
    }

    public void SetCompletenessValueOnAcquisitionScreen(byte completeness)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCompletenessValueOnAcquisitionScreen(completeness));
    }

    public void SetContrastLimitOnStopScreen(byte contrast)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetContrastLimitOnStopScreen(contrast));
    }

    public void SetContrastIntermediateLimitOnStopScreen(byte contrast)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetContrastIntermediateLimitOnStopScreen(contrast));
    }

    public void SetContrastValueOnStopScreen(byte contrast)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetContrastValueOnStopScreen(contrast));
    }

    public void SetCompletenessLimitOnStopScreen(byte completeness)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCompletenessLimitOnStopScreen(completeness));
    }

    public void SetCompletenessIntermediateLimitOnStopScreen(byte completeness)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCompletenessIntermediateLimitOnStopScreen(completeness));
    }

    public void SetWetDryFingerDiagnosticIconOnStopScreen(byte diagMessageToVisualize)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetWetDryFingerDiagnosticIconOnStopScreen(diagMessageToVisualize));
    }

    public void SetCompletenessValueOnStopScreen(byte completeness)
    {
        GreenbitDll.CheckForError(GreenbitDll.SetCompletenessValueOnStopScreen(completeness));
    }

    /// <summary>
    /// The caller's raw image buffer is handed to the library's finalization call.
    /// </summary>
    public void FinalizeAcquisition(byte[] rawData)
    {
        GreenbitDll.CheckForError(GreenbitDll.ImageFinalization(rawData));
    }

    /// <summary>
    /// Maps the object to its biometric type, then to a scan area with both area flags false, so
    /// flat single fingers use FullFrame and rolled fingers use RollIqs. Objects with no mapping
    /// throw InvalidEnumArgumentException before the library is called. The remaining arguments are
    /// passed as IntPtr.Zero and zeros. The callback delegate is handed to native code, so the
    /// caller must keep it referenced for as long as the library may invoke it.
    /// </summary>
    public void StartAcquisition(
        ScannableObject scannableObject,
        AcquisitionOptions acquisitionOptions,
        AcquisitionEventsManagerCallback callback)
    {
        var scannableBiometricType = GetBiometricTypeFromObject(scannableObject);
        var scanArea = GetScanAreaFromObjectType(scannableBiometricType, false, false);
        GreenbitDll.CheckForError(GreenbitDll.StartAcquisition(
            scannableObject,
            acquisitionOptions,
            scanArea,
            callback,
            IntPtr.Zero,
            0,
            0,
            0
        ));
    }

    /// <summary>
    /// True when the object's biometric type has a set bit in the device's scannable types. For
    /// example Slap2Thumbs maps to FlatThumbs2, and the result is false if the device does not
    /// report that flag. Unmapped objects throw instead of returning false.
    /// </summary>
    public bool CanScanObject(ScannableObject scannableObject)
    {
        var biometricType = GetBiometricTypeFromObject(scannableObject);
        var scannableType = GetScannableTypes();
        if ((biometricType & scannableType) == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Picks the scan area from the biometric type; the two flags only affect the single finger and
    /// rolled finger cases. For example FlatSingleFinger with flatFingerOnRollArea true and
    /// rollAreaGa false gives RollIqs, and with flatFingerOnRollArea false it gives FullFrame
    /// whatever rollAreaGa is. RolledTip always gives RollIqs. Types without a case, such as the
    /// slaps and palms, fall back to FullFrame.
    /// </summary>
    public ScanAreas GetScanAreaFromObjectType(ScannableBiometricTypes biometricType, bool flatFingerOnRollArea,
        bool rollAreaGa)
    {
        switch (biometricType)
        {
            case ScannableBiometricTypes.FlatSingleFinger:
                // Reads as: off the roll area use FullFrame, on the roll area use RollGa if
                // rollAreaGa is set, otherwise RollIqs.
                return flatFingerOnRollArea ? rollAreaGa ? ScanAreas.RollGa : ScanAreas.RollIqs : ScanAreas.FullFrame;
            case ScannableBiometricTypes.RollSingleFinger:
            case ScannableBiometricTypes.RolledUp:
            case ScannableBiometricTypes.RolledDown:
                return rollAreaGa ? ScanAreas.RollGa : ScanAreas.RollIqs;
            case ScannableBiometricTypes.RolledHypothenar:
            case ScannableBiometricTypes.RolledThenar:
                return ScanAreas.RollThenar;
            case ScannableBiometricTypes.RolledJoint:
            case ScannableBiometricTypes.PlainJointLeftSide:
            case ScannableBiometricTypes.PlainJointRightSide:
            case ScannableBiometricTypes.RolledJointCenter:
                return ScanAreas.RollJoint;
            case ScannableBiometricTypes.RolledTip:
                return ScanAreas.RollIqs;
            case ScannableBiometricTypes.Photo:
                return ScanAreas.Photo;
            default:
                return ScanAreas.FullFrame;
        }
    }

    /// <summary>
    /// Covers only the ten flat single fingers, the ten rolled single fingers, the two four-finger
    /// slaps and the two-thumb slap; every other object throws InvalidEnumArgumentException.
    /// </summary>
    public ScannableBiometricTypes GetBiometricTypeFromObject(ScannableObject scannableObject)
    {
        switch (scannableObject)
        {
            case ScannableObject.FlatRightThumb:
            case ScannableObject.FlatRightIndex:
            case ScannableObject.FlatRightMiddle:
            case ScannableObject.FlatRightRing:
            case ScannableObject.FlatRightLittle:
            case ScannableObject.FlatLeftThumb:
            case ScannableObject.FlatLeftIndex:
            case ScannableObject.FlatLeftMiddle:
            case ScannableObject.FlatLeftRing:
            case ScannableObject.FlatLeftLittle:
                return ScannableBiometricTypes.FlatSingleFinger;
            case ScannableObject.RollRightThumb:
            case ScannableObject.RollRightIndex:
            case ScannableObject.RollRightMiddle:
            case ScannableObject.RollRightRing:
            case ScannableObject.RollRightLittle:
            case ScannableObject.RollLeftThumb:
            case ScannableObject.RollLeftIndex:
            case ScannableObject.RollLeftMiddle:
            case ScannableObject.RollLeftRing:
            case ScannableObject.RollLeftLittle:
                return ScannableBiometricTypes.RollSingleFinger;
            case ScannableObject.Slap4Left:
            case ScannableObject.Slap4Right:
                return ScannableBiometricTypes.FlatSlap4;
            case ScannableObject.Slap2Thumbs:
                return ScannableBiometricTypes.FlatThumbs2;
            default:
                throw new InvalidEnumArgumentException();
        }
    }

    /// <summary>
    /// Static and based on the stored device, so it is false before Initialize, because the null id
    /// falls through to the discard case. Six listed device ids give true.
    /// </summary>
    public static bool IsOldScanner => _currentDevice?.DeviceId switch
    {
        DeviceName.MultiScan500 => true,
        DeviceName.VisaScan3 => true,
        DeviceName.PoliScan2 => true,
        DeviceName.DactyScan26 => true,
        DeviceName.Mc500 => true,
        DeviceName.Msc500 => true,
        _ => false
    };


    /// <summary>
    /// Turns a device id into a display name. A null id, meaning no device has been stored, gives
    /// "Device Not Initialized", and any id not listed gives "Unknown Greenbit Device". Some names
    /// differ from the enum member, for example Ds84t becomes "DactyScan84t".
    /// </summary>
    public static string GetDeviceName(DeviceName? deviceId)
    {
        if (deviceId == null)
        {
            return "Device Not Initialized";
        }

        return deviceId.Value switch
        {
            DeviceName.DactyScan40 => "DactyScan40",
            DeviceName.DactyScan84 => "DactyScan84",
            DeviceName.DactyScan40i => "DactyScan40i",
            DeviceName.DactyScan84c => "DactyScan84c",
            DeviceName.MultiScan500 => "MultiScan500",
            DeviceName.MultiScan1000 => "MultiScan1000",
            DeviceName.VisaScan3 => "Visascan3",
            DeviceName.PoliScan2 => "PoliScan2",
            DeviceName.DactyScan26 => "DactyScan26",
            DeviceName.Mc500 => "MC500",
            DeviceName.Msc500 => "MSC500",
            DeviceName.Mc517 => "MC517",
            DeviceName.Msc517 => "MSC517",
            DeviceName.DactyScan32 => "DactyScan32",
            DeviceName.Ms527 => "MS527",
            DeviceName.Ds84t => "DactyScan84t",
            DeviceName.DactyID20 => "DactyID20",
            _ => "Unknown Greenbit Device"
        };
    }
}
