// The i3 LiveScan library's entry points as the wrapper calls them; the 32-bit and 64-bit builds of the
// library are separate files (LiveScanExternals picks one by Environment.Is64BitProcess). The library is not shipped.
using System.Runtime.InteropServices;
using System.Text;

namespace CyvaTro.Libraries.SelvoNia;

internal static partial class LiveScanExternals
{
    /// <summary>
    /// A bare file name: the runtime searches for it at the first call, and a missing file surfaces
    /// then as DllNotFoundException, not when the class loads.
    /// </summary>
    private const string LibraryName = "i3LiveScan.dll";
    /// <summary>
    /// Nothing is loaded from either file until a method bound to it is first called, so a process
    /// that calls only one class loads only that class's file.
    /// </summary>
    private const string LibraryName64 = "i3LiveScan64.dll";

    /// <summary>
    /// Entry points bound to the 32-bit file; each returns ResultCode except i3Initialized, and
    /// NativeMethods64 repeats every signature, so a change here has to be made in both classes.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The library keeps a function pointer to the delegate, so it must stay referenced until
        /// the matching remove call or the garbage collector may reclaim it while native code still
        /// calls it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback, IntPtr data);

        /// <summary>
        /// data goes through as a raw address; the marshaller neither copies nor inspects it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback, IntPtr data);

        /// <summary>
        /// Shares DeviceEventCallback with the Reconnected, RollBegin and Trigger registrations, so
        /// one handler method can serve all four.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Its delegate type differs from CaptureBegin's, so begin and end need separate handler
        /// methods.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback, IntPtr data);

        /// <summary>
        /// Its removal counterpart takes the same handle and delegate but no data.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback, IntPtr data);

        /// <summary>
        /// No device handle: the handler is registered library-wide, not per device.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerDeviceAdded(DeviceAddedEventCallback callback, IntPtr data);

        /// <summary>
        /// The delegate marshals as a plain function pointer, so its signature has to match what
        /// the library calls exactly.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// Native code invokes the handler on its own calling thread, not necessarily the one that
        /// registered it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback, IntPtr data);

        /// <summary>
        /// Library-wide like DeviceAdded: only the callback and data, no handle.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// A handler registered here and elsewhere has to be removed from each registration
        /// separately.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Its delegate type is separate from the Reconnected one.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback, IntPtr data);

        /// <summary>
        /// Uses the shared DeviceEventCallback type.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Has its own RollRestartEventCallback type.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback, IntPtr data);

        /// <summary>
        /// Each Add call has a Remove call of the same name that takes no data argument.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// The fourth user of DeviceEventCallback; i3DeviceTrigger is a separate call that takes
        /// only the handle.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// i3DeviceGetWarmedUpState reads a WarmedUpState directly instead of waiting for this
        /// event.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// Five ints go in by value; the ref IntPtr is both passed in and written back, so its
        /// value after the call is whatever the library stored.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddHidTrigger(int productId, int vendorId, int pressedData, int releasedData, int byteCount, ref IntPtr handle);

        /// <summary>
        /// The HidTriggerDataCallback delegate has to stay referenced for as long as the library
        /// may call it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3AddHidTriggerEx(int value, int value2, HidTriggerDataCallback callback, IntPtr data, ref IntPtr pointer);

        /// <summary>
        /// pointer goes through as a raw address with nothing copied, so the caller owns and sizes
        /// the memory behind it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceAcquireFingerprint(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Native code calls AcquireEndCallback later, so the delegate must stay referenced until
        /// it has fired; the same holds for every Async entry point.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceAcquireFingerprintAsync(IntPtr handle, IntPtr pointer, AcquireEndCallback callback, IntPtr data);

        /// <summary>
        /// Adds through a raw pointer, while i3DeviceRemoveCustomSize removes by two ints.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceAddCustomSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Mixes a raw pointer, an int and a callback with its data pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceApplicationSavesCalibrationData(IntPtr handle, IntPtr pointer, int value, SaveCalibrationDataCallback callback, IntPtr data);

        /// <summary>
        /// The answer comes back as a 4-byte Win32 BOOL, read as true for any nonzero value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceButtonsAvailable(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Gives its bool result by ref; i3DeviceCalibrateAsync reports through
        /// CalibrateEndCallback instead.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCalibrate(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// The delegate must stay referenced until native code has called it.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCalibrateAsync(IntPtr handle, CalibrateEndCallback callback, IntPtr data);

        /// <summary>
        /// The int written back reaches the caller unconverted.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCalibrationDateTime(IntPtr handle, ref int result);

        /// <summary>
        /// Status comes through a raw pointer, unlike the getters that write an enum by ref.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCalibrationStatus(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Bool out through ref as a 4-byte BOOL.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCanCalibrate(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Takes only the handle; the result code is the sole output.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceCancelOperation(IntPtr handle);

        /// <summary>
        /// UsageCategory goes by value as its underlying integer; i3DeviceSetUsageData takes the
        /// same enum.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceClearUsageData(IntPtr handle, UsageCategory usageCategory);

        /// <summary>
        /// The IntPtr is passed as is; the marshaller tracks no ownership of handles.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceClose(IntPtr handle);

        /// <summary>
        /// Sizes arrive through EnumerateSizesCallback, not a return value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceEnumerateImageSizes(IntPtr handle, EnumerateSizesCallback callback, IntPtr data);

        /// <summary>
        /// A ref bool is in/out, so its starting value is marshalled in as well.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetAllowVirtualizedCalibrationFolder(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Paired with i3DeviceSetAutoTriggerEnabled, which takes the bool by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetAutoTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Paired with i3DeviceSetAutoTriggerStillTime, which takes the same int by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetAutoTriggerStillTime(IntPtr handle, ref int result);

        /// <summary>
        /// An enum read by ref keeps any integer the library writes, even one the enum does not
        /// name.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetBandwidthControlMode(IntPtr handle, ref BandwidthControlMode result);

        /// <summary>
        /// Paired with i3DeviceSetButtonsEnabled; i3DeviceButtonsAvailable is a separate query.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetButtonsEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Paired with i3DeviceSetCalculateDataPresent.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetCalculateDataPresent(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Written through a raw pointer whose layout and size the caller has to match.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetCapabilities(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Nothing is copied back automatically; the caller reads the memory after the call.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetFileInformation(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Takes both a raw pointer and a FirmwareVersionInformationCallback.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetFirmwareInformationEx(IntPtr handle, IntPtr pointer, FirmwareVersionInformationCallback callback, IntPtr data);

        /// <summary>
        /// Paired with i3DeviceSetHidTriggerEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetHidTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// PrintType goes by value and selects what is written through pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetImageInformation(IntPtr handle, PrintType printType, IntPtr pointer);

        /// <summary>
        /// Paired with i3DeviceSetKeepLightOn.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetKeepLightOn(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// i3DeviceSetLedState takes the same Led and LedState pair by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetLedState(IntPtr handle, Led led, ref LedState result);

        /// <summary>
        /// Written through a raw pointer, like the minimum-size query.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetMaximumImageSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Raw-pointer counterpart of the maximum-size query.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetMinimumImageSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Paired with i3DeviceSetPlatenClearThreshold, which takes the double by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetPlatenClearThreshold(IntPtr handle, ref double result);

        /// <summary>
        /// Paired with i3DeviceSetRollOneWay.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetRollOneWay(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Paired with i3DeviceSetSchemaState.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetSchemaState(IntPtr handle, ref SchemaState result);

        /// <summary>
        /// Paired with i3DeviceSetSlapSpeed.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetSlapSpeed(IntPtr handle, ref SlapSpeed result);

        /// <summary>
        /// Paired with i3DeviceSetSplicerEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetSplicerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// DeviceStatus is read back through ref.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetStatus(IntPtr handle, ref DeviceStatus result);

        /// <summary>
        /// Read through a raw pointer, whereas setting usage takes a UsageCategory and two ints.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetUsageData(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// WarmedUpState is read back through ref.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceGetWarmedUpState(IntPtr handle, ref WarmedUpState result);

        /// <summary>
        /// Bool answer through ref as a 4-byte BOOL.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceIsCurrentFirmwareVersion(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Two bools in by value and one out by ref; swapping the two inputs still compiles, since
        /// they share a type.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceOpen(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value, [MarshalAs(UnmanagedType.Bool)] bool value2, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Takes the same two bools but reports through OpenEndCallback instead of a ref result.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceOpenAsync(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value, [MarshalAs(UnmanagedType.Bool)] bool value2, OpenEndCallback callback, IntPtr data);

        /// <summary>
        /// Removes by two ints, where adding took a raw pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceRemoveCustomSize(IntPtr handle, int value, int value2);

        /// <summary>
        /// Handle only; the result code is the sole output.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceResetBandwidth(IntPtr handle);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSaveUsageData(IntPtr handle);

        /// <summary>
        /// true marshals as 1 and false as 0 in a 4-byte BOOL.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetAllowVirtualizedCalibrationFolder(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Setter matching i3DeviceGetAutoTriggerEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetAutoTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// The int is passed unchanged, with no range check on this side.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetAutoTriggerStillTime(IntPtr handle, int value);

        /// <summary>
        /// Enum by value as its underlying integer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetBandwidthControlMode(IntPtr handle, BandwidthControlMode bandwidthControlMode);

        /// <summary>
        /// Setter matching i3DeviceGetButtonsEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetButtonsEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Setter matching i3DeviceGetCalculateDataPresent.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetCalculateDataPresent(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Handle only; no firmware data is passed.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetCurrentFirmware(IntPtr handle);

        /// <summary>
        /// Firmware data goes in through a raw pointer the caller fills and owns.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetFirmware(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Setter matching i3DeviceGetHidTriggerEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetHidTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Setter matching i3DeviceGetKeepLightOn.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetKeepLightOn(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Sets one Led to a LedState, both enums by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetLedState(IntPtr handle, Led led, LedState ledState);

        /// <summary>
        /// Setter matching the platen threshold getter.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetPlatenClearThreshold(IntPtr handle, double value);

        /// <summary>
        /// Setter matching i3DeviceGetRollOneWay.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetRollOneWay(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// SchemaState by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetSchemaState(IntPtr handle, SchemaState schemaState);

        /// <summary>
        /// SlapSpeed by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetSlapSpeed(IntPtr handle, SlapSpeed slapSpeed);

        /// <summary>
        /// Setter matching i3DeviceGetSplicerEnabled.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetSplicerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// UsageCategory and two ints, all by value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceSetUsageData(IntPtr handle, UsageCategory usageCategory, int value, int value2);

        /// <summary>
        /// Results come back through a raw pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceTestFrameRate(IntPtr handle, FrameRateTestType frameRateTestType, int value, IntPtr pointer);

        /// <summary>
        /// The FrameRateEndCallback delegate must stay referenced until it fires.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceTestFrameRateAsync(IntPtr handle, FrameRateTestType frameRateTestType, int value, FrameRateEndCallback callback, IntPtr data);

        /// <summary>
        /// Results come back through a raw pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceTestProcessing(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Async form reporting through ProcessingTestEndCallback.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceTestProcessingAsync(IntPtr handle, ProcessingTestEndCallback callback, IntPtr data);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceTrigger(IntPtr handle);

        /// <summary>
        /// Handle only, unlike i3DeviceSetFirmware, which also takes a pointer.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3DeviceUpgradeFirmware(IntPtr handle);

        /// <summary>
        /// No handle: results arrive through EnumerateDevicesCallback rather than a return value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3EnumerateLiveScanDevices(EnumerateDevicesCallback callback, IntPtr data);

        /// <summary>
        /// Library-wide, with no arguments; i3FinalizeAsync is the callback form.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3Finalize();

        /// <summary>
        /// Reports through FinalizeEndCallback.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3FinalizeAsync(FinalizeEndCallback callback, IntPtr data);

        /// <summary>
        /// The bool goes in as a 4-byte BOOL; the code is the return value.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3GetLastErrorCode([MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// The StringBuilder is marshalled as a writable ANSI buffer sized by its Capacity, so the
        /// caller sets the capacity before the call.
        /// </summary>
        [DllImport(LibraryName, CharSet = CharSet.Ansi)]
        internal static extern ResultCode i3GetLastErrorTextA([MarshalAs(UnmanagedType.Bool)] bool value, StringBuilder text, ref int result);

        /// <summary>
        /// Bool answer through ref for a handle.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3HidTriggerConnected(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Library-wide, with no arguments; i3InitializeEx is the versioned form.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3Initialize();

        /// <summary>
        /// Shares InitializeEndCallback with i3InitializeExAsync.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3InitializeAsync(InitializeEndCallback callback, IntPtr data);

        /// <summary>
        /// The one entry point returning a bool instead of ResultCode, marshalled from a 4-byte
        /// BOOL.
        /// </summary>
        [DllImport(LibraryName)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool i3Initialized();

        /// <summary>
        /// Both versions go by value as enum integers.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3InitializeEx(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion);

        /// <summary>
        /// Callback form of i3InitializeEx.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3InitializeExAsync(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion, InitializeEndCallback callback, IntPtr data);

        /// <summary>
        /// Handle, callback and data, in that order.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3ProcessImage(IntPtr handle, ProcessImageCallback callback, IntPtr data);

        /// <summary>
        /// Same shape, with RecalculateRegionCallback.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RecalculateRegion(IntPtr handle, RecalculateRegionCallback callback, IntPtr data);

        /// <summary>
        /// The marshaller gives each delegate instance its own function pointer, so removal needs
        /// the very instance that was added.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback);

        /// <summary>
        /// Removal counterpart of the button-up registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback);

        /// <summary>
        /// Takes the DeviceEventCallback instance given to the capture-begin registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart of the capture-end registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback);

        /// <summary>
        /// Removal counterpart of the clear-platen registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback);

        /// <summary>
        /// Library-wide removal with no handle.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerDeviceAdded(DeviceAddedEventCallback callback);

        /// <summary>
        /// Removal counterpart of the device-information registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback);

        /// <summary>
        /// Removal counterpart of the frame-available registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback);

        /// <summary>
        /// Library-wide removal with no handle.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback);

        /// <summary>
        /// Removes only the Reconnected registration, even when the same delegate serves others.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart of the reconnection-failed registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback);

        /// <summary>
        /// Removes only the RollBegin registration of the delegate.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart of the roll-restart registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback);

        /// <summary>
        /// Removal counterpart of the status-change registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback);

        /// <summary>
        /// Removes only the Trigger registration of the delegate.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart of the warm-up registration.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback);

        /// <summary>
        /// Takes the handle by value, unlike the ref IntPtr of the add calls.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern ResultCode i3RemoveHidTrigger(IntPtr handle);
    }

    /// <summary>
    /// The same entry points bound to the 64-bit file; in a 32-bit process that file cannot be
    /// loaded, so calls here fail with BadImageFormatException.
    /// </summary>
    internal static class NativeMethods64
    {
        /// <summary>
        /// IntPtr is 8 bytes in this process, against 4 in the 32-bit class.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback, IntPtr data);

        /// <summary>
        /// Same signature as the 32-bit button-up registration.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback, IntPtr data);

        /// <summary>
        /// Shared DeviceEventCallback, as in the 32-bit class.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Capture-end registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback, IntPtr data);

        /// <summary>
        /// Clear-platen registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback, IntPtr data);

        /// <summary>
        /// Library-wide, no handle.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerDeviceAdded(DeviceAddedEventCallback callback, IntPtr data);

        /// <summary>
        /// Device-information registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// Frame-available registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback, IntPtr data);

        /// <summary>
        /// Library-wide, no handle.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// Shared DeviceEventCallback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Reconnection-failed registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback, IntPtr data);

        /// <summary>
        /// Shared DeviceEventCallback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Roll-restart registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback, IntPtr data);

        /// <summary>
        /// Status-change registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// Shared DeviceEventCallback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback, IntPtr data);

        /// <summary>
        /// Warm-up registration for the 64-bit file.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback, IntPtr data);

        /// <summary>
        /// The ref IntPtr carries 8 bytes here.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddHidTrigger(int productId, int vendorId, int pressedData, int releasedData, int byteCount, ref IntPtr handle);

        /// <summary>
        /// Callback and data, as in the 32-bit class.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3AddHidTriggerEx(int value, int value2, HidTriggerDataCallback callback, IntPtr data, ref IntPtr pointer);

        /// <summary>
        /// Raw pointer of 8 bytes.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceAcquireFingerprint(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Delegate must stay referenced until it fires.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceAcquireFingerprintAsync(IntPtr handle, IntPtr pointer, AcquireEndCallback callback, IntPtr data);

        /// <summary>
        /// Raw pointer input.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceAddCustomSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Same mixed signature as the 32-bit class.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceApplicationSavesCalibrationData(IntPtr handle, IntPtr pointer, int value, SaveCalibrationDataCallback callback, IntPtr data);

        /// <summary>
        /// BOOL stays 4 bytes in a 64-bit process.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceButtonsAvailable(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Bool result by ref.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCalibrate(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Callback form of calibration.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCalibrateAsync(IntPtr handle, CalibrateEndCallback callback, IntPtr data);

        /// <summary>
        /// Int out by ref.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCalibrationDateTime(IntPtr handle, ref int result);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCalibrationStatus(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Bool out by ref.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCanCalibrate(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceCancelOperation(IntPtr handle);

        /// <summary>
        /// Enum by value.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceClearUsageData(IntPtr handle, UsageCategory usageCategory);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceClose(IntPtr handle);

        /// <summary>
        /// Sizes through a callback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceEnumerateImageSizes(IntPtr handle, EnumerateSizesCallback callback, IntPtr data);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetAllowVirtualizedCalibrationFolder(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetAutoTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Int getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetAutoTriggerStillTime(IntPtr handle, ref int result);

        /// <summary>
        /// Enum getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetBandwidthControlMode(IntPtr handle, ref BandwidthControlMode result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetButtonsEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetCalculateDataPresent(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetCapabilities(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetFileInformation(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Pointer plus callback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetFirmwareInformationEx(IntPtr handle, IntPtr pointer, FirmwareVersionInformationCallback callback, IntPtr data);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetHidTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// PrintType by value, pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetImageInformation(IntPtr handle, PrintType printType, IntPtr pointer);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetKeepLightOn(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Led in, LedState out.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetLedState(IntPtr handle, Led led, ref LedState result);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetMaximumImageSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetMinimumImageSize(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Double getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetPlatenClearThreshold(IntPtr handle, ref double result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetRollOneWay(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Enum getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetSchemaState(IntPtr handle, ref SchemaState result);

        /// <summary>
        /// Enum getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetSlapSpeed(IntPtr handle, ref SlapSpeed result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetSplicerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// DeviceStatus by ref.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetStatus(IntPtr handle, ref DeviceStatus result);

        /// <summary>
        /// Raw pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetUsageData(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Enum getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceGetWarmedUpState(IntPtr handle, ref WarmedUpState result);

        /// <summary>
        /// Bool getter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceIsCurrentFirmwareVersion(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Two bools in, one out.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceOpen(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value, [MarshalAs(UnmanagedType.Bool)] bool value2, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// Two bools in, callback out.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceOpenAsync(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value, [MarshalAs(UnmanagedType.Bool)] bool value2, OpenEndCallback callback, IntPtr data);

        /// <summary>
        /// Two ints by value.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceRemoveCustomSize(IntPtr handle, int value, int value2);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceResetBandwidth(IntPtr handle);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSaveUsageData(IntPtr handle);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetAllowVirtualizedCalibrationFolder(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetAutoTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Int setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetAutoTriggerStillTime(IntPtr handle, int value);

        /// <summary>
        /// Enum setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetBandwidthControlMode(IntPtr handle, BandwidthControlMode bandwidthControlMode);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetButtonsEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetCalculateDataPresent(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetCurrentFirmware(IntPtr handle);

        /// <summary>
        /// Raw pointer input.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetFirmware(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetHidTriggerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetKeepLightOn(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Two enums by value.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetLedState(IntPtr handle, Led led, LedState ledState);

        /// <summary>
        /// Double setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetPlatenClearThreshold(IntPtr handle, double value);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetRollOneWay(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Enum setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetSchemaState(IntPtr handle, SchemaState schemaState);

        /// <summary>
        /// Enum setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetSlapSpeed(IntPtr handle, SlapSpeed slapSpeed);

        /// <summary>
        /// Bool setter.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetSplicerEnabled(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// Enum and two ints.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceSetUsageData(IntPtr handle, UsageCategory usageCategory, int value, int value2);

        /// <summary>
        /// Pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceTestFrameRate(IntPtr handle, FrameRateTestType frameRateTestType, int value, IntPtr pointer);

        /// <summary>
        /// Callback form.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceTestFrameRateAsync(IntPtr handle, FrameRateTestType frameRateTestType, int value, FrameRateEndCallback callback, IntPtr data);

        /// <summary>
        /// Pointer output.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceTestProcessing(IntPtr handle, IntPtr pointer);

        /// <summary>
        /// Callback form.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceTestProcessingAsync(IntPtr handle, ProcessingTestEndCallback callback, IntPtr data);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceTrigger(IntPtr handle);

        /// <summary>
        /// Handle only.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3DeviceUpgradeFirmware(IntPtr handle);

        /// <summary>
        /// Devices through a callback.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3EnumerateLiveScanDevices(EnumerateDevicesCallback callback, IntPtr data);

        /// <summary>
        /// No arguments.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3Finalize();

        /// <summary>
        /// Callback form.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3FinalizeAsync(FinalizeEndCallback callback, IntPtr data);

        /// <summary>
        /// Bool in, code returned.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3GetLastErrorCode([MarshalAs(UnmanagedType.Bool)] bool value);

        /// <summary>
        /// ANSI buffer sized by Capacity.
        /// </summary>
        [DllImport(LibraryName64, CharSet = CharSet.Ansi)]
        internal static extern ResultCode i3GetLastErrorTextA([MarshalAs(UnmanagedType.Bool)] bool value, StringBuilder text, ref int result);

        /// <summary>
        /// Bool out by ref.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3HidTriggerConnected(IntPtr handle, [MarshalAs(UnmanagedType.Bool)] ref bool result);

        /// <summary>
        /// No arguments.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3Initialize();

        /// <summary>
        /// Callback form.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3InitializeAsync(InitializeEndCallback callback, IntPtr data);

        /// <summary>
        /// Returns a BOOL, not ResultCode.
        /// </summary>
        [DllImport(LibraryName64)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool i3Initialized();

        /// <summary>
        /// Two enums by value.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3InitializeEx(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion);

        /// <summary>
        /// Callback form.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3InitializeExAsync(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion, InitializeEndCallback callback, IntPtr data);

        /// <summary>
        /// Handle, callback, data.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3ProcessImage(IntPtr handle, ProcessImageCallback callback, IntPtr data);

        /// <summary>
        /// Handle, callback, data.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RecalculateRegion(IntPtr handle, RecalculateRegionCallback callback, IntPtr data);

        /// <summary>
        /// Needs the instance that was added.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback);

        /// <summary>
        /// Needs the instance that was added.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback);

        /// <summary>
        /// Shared delegate type.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback);

        /// <summary>
        /// No handle.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerDeviceAdded(DeviceAddedEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback);

        /// <summary>
        /// No handle.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback);

        /// <summary>
        /// Shared delegate type.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback);

        /// <summary>
        /// Shared delegate type.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback);

        /// <summary>
        /// Shared delegate type.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback);

        /// <summary>
        /// Removal counterpart.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback);

        /// <summary>
        /// Handle by value.
        /// </summary>
        [DllImport(LibraryName64)]
        internal static extern ResultCode i3RemoveHidTrigger(IntPtr handle);
    }
}
