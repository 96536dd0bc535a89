/*
 * Declares the sequential-layout classes that carry settings and status across the native
 * boundary, and the wrappers that register and unregister native event callbacks. Each wrapper
 * first picks the 64-bit or 32-bit entry point from the cached is64Bit flag and calls it once. It
 * then turns the returned ResultCode into either a plain return or a typed exception. Handle and
 * initialization failures take their message from GetLastErrorText, while memory and library
 * failures use fixed resource strings. Every Add method rejects a null callback before the native
 * call, but among the removers only the HID trigger one does.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia;

internal static partial class LiveScanExternals
{

        /// <summary>
        /// Read once, when the type initializes, and every wrapper below branches on this one flag.
        /// It reflects the bitness of the process, not of the operating system. A 32-bit process on
        /// a 64-bit OS therefore still routes every call through NativeMethods rather than
        /// NativeMethods64.
        /// </summary>
        private static readonly bool is64Bit = Environment.Is64BitProcess;
        /// <summary>
        /// A leading int followed by ten BOOL flags, one per finger. Each flag marshals as 4 bytes,
        /// so Marshal.SizeOf gives 4 + 10 × 4 = 44 bytes. Because this is a class and not a struct,
        /// it is a reference type, and a new instance starts with every flag false and Size at 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeMissingFingers
        {
            /// <summary>
            /// Size leads every layout in this file and has no initializer, so it stays 0 unless it
            /// is set before the object is marshaled.
            /// </summary>
            public int Size;
            /// <summary>
            /// UnmanagedType.Bool marshals as a 4-byte integer that is zero for false and nonzero
            /// for true, not as a single byte. This matches the default for bool fields, so the
            /// offsets of the later flags rely on each flag taking 4 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool LeftThumb;
            [MarshalAs(UnmanagedType.Bool)]
            public bool LeftIndex;
            [MarshalAs(UnmanagedType.Bool)]
            public bool LeftMiddle;
            [MarshalAs(UnmanagedType.Bool)]
            public bool LeftRing;
            [MarshalAs(UnmanagedType.Bool)]
            public bool LeftLittle;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RightThumb;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RightIndex;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RightMiddle;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RightRing;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RightLittle;
        }


        /// <summary>
        /// Settings block for an acquisition. Every enum field is forced to a 4-byte integer by I4,
        /// and every flag is a 4-byte BOOL. The pointer-sized CustomSize is the only field whose
        /// width changes with process bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeAcquireParams
        {
            public int Size;
            /// <summary>
            /// I4 marshals the enum value as a plain 32-bit integer, so the native side receives
            /// the enum's numeric value with no translation.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public PrintType PrintType;
            [MarshalAs(UnmanagedType.Bool)]
            public bool IsRescan;
            [MarshalAs(UnmanagedType.Bool)]
            public bool Canceled;
            /// <summary>
            /// Pointer-sized: 4 bytes in a 32-bit process and 8 in a 64-bit one. The four 4-byte
            /// fields before it fill exactly 16 bytes, so it sits at offset 16 in both cases
            /// without padding. However, every field after it starts 4 bytes later in a 64-bit
            /// process. IntPtr.Zero passes a null pointer.
            /// </summary>
            public IntPtr CustomSize;
            [MarshalAs(UnmanagedType.I4)]
            public ScanMode ScanMode;
            [MarshalAs(UnmanagedType.I4)]
            public ExtendedPrintType ExtendedPrintType;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RemoveHalos;
            [MarshalAs(UnmanagedType.Bool)]
            public bool PerformUpsideDownDetection;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentCaptureEnd;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentPerFrame;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentationNfiqCaptureEnd;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentationNfiqPerFrame;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentationExtractPrintImagesCaptureEnd;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SegmentationExtractPrintImagesPerFrame;
            /// <summary>
            /// The three segmentation selectors are 4-byte enum values that follow the six
            /// segmentation flags in this order. Reordering any of them changes the offsets the
            /// native side reads.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public HandType SegmentationSpecifiedHand;
            [MarshalAs(UnmanagedType.I4)]
            public FingerType SegmentationLeftFinger;
            [MarshalAs(UnmanagedType.I4)]
            public FingerType SegmentationRightFinger;
            /// <summary>
            /// A reference-typed field with no initializer, so it is null in a freshly constructed
            /// NativeAcquireParams until an instance is assigned.
            /// </summary>
            public NativeMissingFingers MissingFingers;
        }


        /// <summary>
        /// Five 4-byte fields, 20 bytes in all. Height and Width follow Size in the same order as
        /// NativeSize, so both layouts share their first 12 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeCalibrationStatus
        {
            public int Size;
            public int Height;
            public int Width;
            [MarshalAs(UnmanagedType.Bool)]
            public bool CalibrationRequired;
            [MarshalAs(UnmanagedType.Bool)]
            public bool CalibrationRecommended;
        }


        /// <summary>
        /// Size followed by four 4-byte BOOL flags, 20 bytes in all. A new instance reports every
        /// flag as false until it is filled by unmarshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeCapabilities
        {
            public int Size;
            [MarshalAs(UnmanagedType.Bool)]
            public bool Certified;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RollsLicensed;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SlapsLicensed;
            [MarshalAs(UnmanagedType.Bool)]
            public bool FlatsLicensed;
        }


        /// <summary>
        /// ByValArray embeds both arrays inline rather than as pointers. The layout is 4 + 24 × 4 +
        /// 12 × 4 = 148 bytes: Size at offset 0, LightOnHour at 4 and UsageCount at 100.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeDeviceUsageData
        {
            public int Size;
            /// <summary>
            /// When native data is unmarshaled, this array is created with exactly 24 elements. A
            /// freshly constructed instance leaves it null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public int[] LightOnHour;
            /// <summary>
            /// Same inline rule with 12 elements, placed directly after the 24 above, at offset 4 +
            /// 96 = 100.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public int[] UsageCount;
        }


        /// <summary>
        /// Three ints, 12 bytes: Size first, then Height before Width, the same order
        /// NativeCalibrationStatus uses for its first three fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeSize
        {
            public int Size;
            public int Height;
            public int Width;
        }




    /// <summary>
    /// Registers a callback that is not tied to any device handle. The null check runs before the
    /// native call, so a null delegate surfaces as ArgumentNullException here rather than as a
    /// status code. data is handed to the native entry point unchanged. The delegate must stay
    /// referenced until the matching remove call runs, because the function pointer made from it is
    /// valid only while the delegate is reachable.
    /// </summary>
    public static void AddEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            // The parameter name is used twice: as the exception's ParamName and as the format
            // argument of the resource message, which is formatted with the invariant culture.
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        // The conditional evaluates only the branch that matches the process bitness, so only one
        // entry point is called per invocation.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerHidTriggerConnectedChange(callback, data) : NativeMethods.i3AddEventHandlerHidTriggerConnectedChange(callback, data));
        // Only the listed codes are handled. Success and any code not listed leave the switch, and
        // the method returns normally. With no handle argument, InvalidHandle is not among the
        // mapped codes.
        switch (uncheckedStatus)
        {
            // These three statuses are absorbed: the caller sees a plain return, exactly as for
            // Success.
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.NotInitialized:
                // The message comes from GetLastErrorText(false). The OutOfMemory and LibraryError
                // branches below use fixed resource strings instead.
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Device-scoped registration. handle names the device and is passed through without a managed
    /// check, so an invalid handle is reported only through the native InvalidHandle status.
    /// </summary>
    public static void AddEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        // DeviceEventCallback is the delegate type shared by Reconnected, RollBegin, Trigger and
        // CaptureBegin. The entry point that is called, not the delegate type, decides which event
        // the callback joins.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerReconnected(handle, callback, data) : NativeMethods.i3AddEventHandlerReconnected(handle, callback, data));
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            // InvalidHandle becomes InvalidDeviceException carrying the native last-error text, so
            // a stale or wrong handle fails loudly rather than silently.
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Same flow as AddEventHandlerReconnected but with its own callback type. It is undone by
    /// RemoveEventHandlerReconnectionFailed, given the same handle and delegate instance.
    /// </summary>
    public static void AddEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerReconnectionFailed(handle, callback, data) : NativeMethods.i3AddEventHandlerReconnectionFailed(handle, callback, data));
        // Example: a NeedWarmup status and a Success status both end in a plain return, since the
        // method is void and neither of them throws.
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Registers a DeviceEventCallback for the roll-begin event on one device. The null check, the
    /// bitness dispatch and the status mapping are the same as in the other device-scoped Add
    /// methods.
    /// </summary>
    public static void AddEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        // handle, callback and data reach the native call in the same order the caller gave them.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerRollBegin(handle, callback, data) : NativeMethods.i3AddEventHandlerRollBegin(handle, callback, data));
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Registers a RollRestartEventCallback on one device. The callback is checked for null first,
    /// so a null callback throws before any native state is touched.
    /// </summary>
    public static void AddEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        // Only one of the two entry points runs, chosen by is64Bit.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerRollRestart(handle, callback, data) : NativeMethods.i3AddEventHandlerRollRestart(handle, callback, data));
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Registers a StatusChangeEventCallback on one device. Among the device-scoped Add methods
    /// only the delegate type and the entry point differ; validation and status mapping are
    /// identical.
    /// </summary>
    public static void AddEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerStatusChange(handle, callback, data) : NativeMethods.i3AddEventHandlerStatusChange(handle, callback, data));
        // Four codes throw and three return; Success and any other code fall out of the switch and
        // also return.
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Registers a DeviceEventCallback for the trigger event on one device. It uses the same
    /// delegate type as AddEventHandlerRollBegin, so one delegate instance could be passed to both.
    /// </summary>
    public static void AddEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        // data is passed through opaquely; nothing here reads or stores it.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerTrigger(handle, callback, data) : NativeMethods.i3AddEventHandlerTrigger(handle, callback, data));
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Registers a WarmedUpStateChangeEventCallback on one device. A NeedWarmup status from this
    /// call is absorbed like the others and does not raise an exception.
    /// </summary>
    public static void AddEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback, IntPtr data)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3AddEventHandlerWarmedUpStateChange(handle, callback, data) : NativeMethods.i3AddEventHandlerWarmedUpStateChange(handle, callback, data));
        // Same mapping as every Add method in this file: InvalidHandle, NotInitialized,
        // OutOfMemory and LibraryError throw, and everything else returns.
        switch (uncheckedStatus)
        {
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Unregisters a device callback. Unlike the Add methods there is no managed null check, so a
    /// null delegate reaches the native call as a null function pointer. If the native side answers
    /// NullParameter, the method returns normally.
    /// </summary>
    public static void RemoveEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerButtonDown(handle, callback) : NativeMethods.i3RemoveEventHandlerButtonDown(handle, callback));
        switch (uncheckedStatus)
        {
            // Success is listed explicitly here, but the outcome matches the Add methods, where it
            // simply falls out of the switch: a plain return.
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Pass the same delegate instance that was registered. Marshaling one instance repeatedly
    /// yields one function pointer, while a new delegate wrapping the same method yields a
    /// different one.
    /// </summary>
    public static void RemoveEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback)
    {

        // Dispatches to the entry point for the current bitness, exactly as in the matching
        // registration path.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerButtonUp(handle, callback) : NativeMethods.i3RemoveEventHandlerButtonUp(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Takes DeviceEventCallback, the type shared with the reconnected, roll-begin and trigger
    /// events, for the capture-begin event on one device.
    /// </summary>
    public static void RemoveEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerCaptureBegin(handle, callback) : NativeMethods.i3RemoveEventHandlerCaptureBegin(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Unregisters a CaptureEndEventCallback from one device. An invalid handle still throws
    /// InvalidDeviceException here, even though the method is only removing a callback.
    /// </summary>
    public static void RemoveEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerCaptureEnd(handle, callback) : NativeMethods.i3RemoveEventHandlerCaptureEnd(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Unregisters a ClearPlatenEventCallback from one device, with the same status mapping as
    /// every other remover.
    /// </summary>
    public static void RemoveEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerClearPlaten(handle, callback) : NativeMethods.i3RemoveEventHandlerClearPlaten(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Library-wide remover with no handle and no null check. InvalidHandle is not mapped, so if
    /// that code were returned it would fall out of the switch and the method would return
    /// normally.
    /// </summary>
    public static void RemoveEventHandlerDeviceAdded(DeviceAddedEventCallback callback)
    {

        // Only the callback crosses to native code, since there is no device handle to pass.
        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerDeviceAdded(callback) : NativeMethods.i3RemoveEventHandlerDeviceAdded(callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Unregisters a DeviceInformationChangeEventCallback from one device. It absorbs the same four
    /// statuses as the other removers.
    /// </summary>
    public static void RemoveEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerDeviceInformationChange(handle, callback) : NativeMethods.i3RemoveEventHandlerDeviceInformationChange(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// The only remover with a managed null check, matching
    /// AddEventHandlerHidTriggerConnectedChange. A null callback throws ArgumentNullException
    /// before any native call is made.
    /// </summary>
    public static void RemoveEventHandlerHidTriggerConnectedChange(HidTriggerConnectedChangeEventCallback callback)
    {

        if (callback == null)
        {
            throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
        }

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerHidTriggerConnectedChange(callback) : NativeMethods.i3RemoveEventHandlerHidTriggerConnectedChange(callback));
        // With no handle parameter, the mapping covers only NotInitialized, OutOfMemory and
        // LibraryError as exceptions.
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Unregisters a FrameAvailableEventCallback from one device. The delegate type must match the
    /// one used at registration for the instance to be the same object.
    /// </summary>
    public static void RemoveEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerFrameAvailable(handle, callback) : NativeMethods.i3RemoveEventHandlerFrameAvailable(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerReconnected. Pass the handle and the delegate instance used
    /// there.
    /// </summary>
    public static void RemoveEventHandlerReconnected(IntPtr handle, DeviceEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerReconnected(handle, callback) : NativeMethods.i3RemoveEventHandlerReconnected(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerReconnectionFailed, with the same handle and
    /// ReconnectionFailedEventCallback instance.
    /// </summary>
    public static void RemoveEventHandlerReconnectionFailed(IntPtr handle, ReconnectionFailedEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerReconnectionFailed(handle, callback) : NativeMethods.i3RemoveEventHandlerReconnectionFailed(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerRollBegin. A null callback is not rejected here and goes to
    /// the native call as is.
    /// </summary>
    public static void RemoveEventHandlerRollBegin(IntPtr handle, DeviceEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerRollBegin(handle, callback) : NativeMethods.i3RemoveEventHandlerRollBegin(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerRollRestart. NotInitialized throws with the native last-error
    /// text, so removing after the library is shut down raises an exception rather than returning.
    /// </summary>
    public static void RemoveEventHandlerRollRestart(IntPtr handle, RollRestartEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerRollRestart(handle, callback) : NativeMethods.i3RemoveEventHandlerRollRestart(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerStatusChange, with identical dispatch and status mapping.
    /// </summary>
    public static void RemoveEventHandlerStatusChange(IntPtr handle, StatusChangeEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerStatusChange(handle, callback) : NativeMethods.i3RemoveEventHandlerStatusChange(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerTrigger. Because DeviceEventCallback is shared, the instance
    /// passed must be the one registered for the trigger event, not one registered elsewhere.
    /// </summary>
    public static void RemoveEventHandlerTrigger(IntPtr handle, DeviceEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerTrigger(handle, callback) : NativeMethods.i3RemoveEventHandlerTrigger(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }


    /// <summary>
    /// Counterpart of AddEventHandlerWarmedUpStateChange. Four codes return and four throw; any
    /// other status leaves the switch and the method returns.
    /// </summary>
    public static void RemoveEventHandlerWarmedUpStateChange(IntPtr handle, WarmedUpStateChangeEventCallback callback)
    {

        ResultCode uncheckedStatus = (is64Bit ? NativeMethods64.i3RemoveEventHandlerWarmedUpStateChange(handle, callback) : NativeMethods.i3RemoveEventHandlerWarmedUpStateChange(handle, callback));
        switch (uncheckedStatus)
        {
            case ResultCode.Success:
            case ResultCode.NullParameter:
            case ResultCode.NeedWarmup:
            case ResultCode.NotLicensed:
                return;
            case ResultCode.InvalidHandle:
                throw new InvalidDeviceException(GetLastErrorText(false));
            case ResultCode.NotInitialized:
                throw new NotInitializedException(GetLastErrorText(false));
            case ResultCode.OutOfMemory:
                throw new OutOfMemoryException(Resources.StrInsufficientMemory);
            case ResultCode.LibraryError:
                throw new LibraryErrorException(Resources.StrLibraryError);
        }
    }
}
