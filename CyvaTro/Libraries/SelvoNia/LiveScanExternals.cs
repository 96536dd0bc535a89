/*
 * Wraps the native live-scan library's exported functions for managed callers. Each method uses
 * the shared is64Bit flag to choose between the NativeMethods64 and NativeMethods bindings, calls
 * the native function, and turns the returned ResultCode into a typed exception. Most exception
 * messages come from the library's last-error text; OutOfMemory and LibraryError use fixed
 * resource strings instead. Any code a switch does not list, Success included, returns normally.
 * Fingerprint capture builds a NativeAcquireParams through FillCaptureOptions, copies it into
 * unmanaged memory for the call, and on the synchronous paths copies it back to learn whether the
 * capture was canceled.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.IO;
using System.Text;

namespace CyvaTro.Libraries.SelvoNia
{
    #region LiveScanExternals class

    internal static partial class LiveScanExternals
    {
        #region Public methods

        #region Getters

        #region GetLastErrorText

        /// <summary>
        /// Gets the native library's last error message in two steps. The first call passes a null
        /// buffer to get the length, and the second fills a buffer of that size. currentThreadOnly
        /// is passed unchanged to both native calls. Returns null when either call does not report
        /// Success, so exception messages built from this text can be null.
        /// </summary>
        public static string GetLastErrorText(bool currentThreadOnly = false)
        {
            string text = null;

            // textLength starts at 0 and the first call fills it through ref. It then sets the
            // StringBuilder capacity and is passed again so the second call knows how large the
            // buffer is.
            int textLength = 0;
            ResultCode code = (is64Bit ? NativeMethods64.i3GetLastErrorTextA(currentThreadOnly, null, ref textLength) : NativeMethods.i3GetLastErrorTextA(currentThreadOnly, null, ref textLength));
            // If the length query fails, the second call is skipped and text stays null.
            if (code == ResultCode.Success)
            {
                // The capacity comes from the reported length. For example, a reported length of
                // 64 gives a builder that holds 64 characters before ToString copies the text out.
                StringBuilder builder = new StringBuilder(textLength);
                code = (is64Bit ? NativeMethods64.i3GetLastErrorTextA(currentThreadOnly, builder, ref textLength) : NativeMethods.i3GetLastErrorTextA(currentThreadOnly, builder, ref textLength));
                if (code == ResultCode.Success)
                {
                    text = builder.ToString();
                }
            }

            return text;
        }

        #endregion

        #region GetLastErrorCode

        /// <summary>
        /// Passes the call through without mapping: the stored code is returned as is, even when it
        /// is a failure value.
        /// </summary>
        public static ResultCode GetLastErrorCode(bool currentThreadOnly)
        {
            return is64Bit ? NativeMethods64.i3GetLastErrorCode(currentThreadOnly) : NativeMethods.i3GetLastErrorCode(currentThreadOnly);
        }

        #endregion

        #endregion

        #region Initializers

        #region i3Initialize

        /// <summary>
        /// Starts the library synchronously. Only the four codes below raise. LibraryNotFound and
        /// Sse2NotSupported carry the native error text; OutOfMemory and LibraryError use resource
        /// strings.
        /// </summary>
        public static void Initialize()
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3Initialize() : NativeMethods.i3Initialize());
            switch (resultCode)
            {
                case ResultCode.LibraryNotFound:
                    throw new LibraryNotFoundException(GetLastErrorText(false));
                case ResultCode.Sse2NotSupported:
                    throw new Sse2NotSupportedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3InitializeAsync

        /// <summary>
        /// Starts the library asynchronously; callback and data go to the native side unchanged.
        /// Only OutOfMemory and LibraryError raise here. The load-related codes that the
        /// synchronous overload checks are not examined.
        /// </summary>
        public static void Initialize(InitializeEndCallback callback, IntPtr data)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3InitializeAsync(callback, data) : NativeMethods.i3InitializeAsync(callback, data));
            switch (resultCode)
            {
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3InitializeEx

        /// <summary>
        /// Uses the same code-to-exception mapping as the parameterless Initialize. The caller
        /// chooses the exception and device-status versions passed to the native init.
        /// </summary>
        public static void Initialize(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3InitializeEx(exceptionVersion, deviceStatusVersion) : NativeMethods.i3InitializeEx(exceptionVersion, deviceStatusVersion));

            switch (resultCode)
            {
                case ResultCode.LibraryNotFound:
                    throw new LibraryNotFoundException(GetLastErrorText(false));
                case ResultCode.Sse2NotSupported:
                    throw new Sse2NotSupportedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3InitializeExAsync

        /// <summary>
        /// Asynchronous form of the versioned init. It checks the same two codes as the other
        /// asynchronous overload.
        /// </summary>
        public static void Initialize(ExceptionVersion exceptionVersion, DeviceStatusVersion deviceStatusVersion, InitializeEndCallback callback, IntPtr data)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3InitializeExAsync(exceptionVersion, deviceStatusVersion, callback, data) : NativeMethods.i3InitializeExAsync(exceptionVersion, deviceStatusVersion, callback, data));
            switch (resultCode)
            {
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #endregion

        #region Initialized

        /// <summary>
        /// Returns the native flag directly, with no error mapping.
        /// </summary>
        public static bool Initialized()
        {
            return is64Bit ? NativeMethods64.i3Initialized() : NativeMethods.i3Initialized();
        }

        #endregion

        #region i3Finalize

        /// <summary>
        /// Ends the native session. An InvalidOperation result becomes the framework
        /// InvalidOperationException, carrying the native text.
        /// </summary>
        public static void Uninitialize()
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3Finalize() : NativeMethods.i3Finalize());
            switch (resultCode)
            {
                case ResultCode.InvalidOperation:
                    throw new InvalidOperationException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3FinalizeAsync

        /// <summary>
        /// Asynchronous finalize. Like the other asynchronous entry points, it maps only
        /// OutOfMemory and LibraryError.
        /// </summary>
        public static void Uninitialize(FinalizeEndCallback callback, IntPtr data)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3FinalizeAsync(callback, data) : NativeMethods.i3FinalizeAsync(callback, data));
            switch (resultCode)
            {
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3EnumerateLiveScanDevices

        /// <summary>
        /// The null check runs before any native call, so a missing delegate never reaches the
        /// library. Devices are reported through the callback, and data is passed through
        /// untouched.
        /// </summary>
        public static void EnumerateLiveScanDevices(EnumerateDevicesCallback callback, IntPtr data)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
            }

            ResultCode resultCode = (is64Bit ? NativeMethods64.i3EnumerateLiveScanDevices(callback, data) : NativeMethods.i3EnumerateLiveScanDevices(callback, data));
            switch (resultCode)
            {
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3DeviceEnumerateImageSizes

        /// <summary>
        /// handle identifies a device. DeviceNotOpen and InvalidHandle each get their own exception
        /// type, both carrying the native text. Image sizes are delivered through the callback,
        /// which is null-checked first.
        /// </summary>
        public static void EnumerateDeviceImageSizes(IntPtr handle, EnumerateSizesCallback callback, IntPtr data)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
            }

            ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceEnumerateImageSizes(handle, callback, data) : NativeMethods.i3DeviceEnumerateImageSizes(handle, callback, data));
            switch (resultCode)
            {
                case ResultCode.DeviceNotOpen:
                    throw new DeviceNotOpenException(GetLastErrorText(false));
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

        #endregion

        #region i3AddHidTrigger

        /// <summary>
        /// Registers a HID trigger described by raw pressed and released data; the native call
        /// writes the new trigger handle through ref. handle starts at IntPtr.Zero, so Zero is
        /// returned if the call ends with an unlisted code without writing it. The returned handle
        /// is what RemoveHidTrigger and HidTriggerConnected(handle) take.
        /// </summary>
        public static IntPtr AddHidTrigger(int productId, int vendorId, int pressedData, int releasedData, int byteCount)
        {
            IntPtr handle = IntPtr.Zero;
            // The native side rejects bad descriptors with InvalidParameter, which becomes an
            // ArgumentException with the native text and no parameter name.
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3AddHidTrigger(productId, vendorId, pressedData, releasedData, byteCount, ref handle) : NativeMethods.i3AddHidTrigger(productId, vendorId, pressedData, releasedData, byteCount, ref handle));
            switch (resultCode)
            {
                case ResultCode.InvalidParameter:
                    throw new ArgumentException(GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
            return handle;
        }

        /// <summary>
        /// Callback variant: instead of fixed pressed and released values, trigger data is reported
        /// through the delegate, which is null-checked before the native call. The handle is
        /// returned the same way as in the other overload.
        /// </summary>
        public static IntPtr AddHidTrigger(int productId, int vendorId, HidTriggerDataCallback callback, IntPtr data)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
            }
            IntPtr handle = IntPtr.Zero;
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3AddHidTriggerEx(productId, vendorId, callback, data, ref handle) : NativeMethods.i3AddHidTriggerEx(productId, vendorId, callback, data, ref handle));
            switch (resultCode)
            {
                case ResultCode.InvalidParameter:

                    throw new ArgumentException(GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
            return handle;
        }

        #endregion

        #region i3HidTriggerConnected

        /// <summary>
        /// Convenience overload that queries with IntPtr.Zero as the handle instead of a specific
        /// trigger handle.
        /// </summary>
        public static bool HidTriggerConnected()
        {
            return HidTriggerConnected(IntPtr.Zero);
        }

        /// <summary>
        /// isConnected starts false and the native call sets it through ref. For an unlisted code
        /// the method returns whatever value the call left, which is false if the call never wrote
        /// it.
        /// </summary>
        public static bool HidTriggerConnected(IntPtr handle)
        {
            bool isConnected = false;
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3HidTriggerConnected(handle, ref isConnected) : NativeMethods.i3HidTriggerConnected(handle, ref isConnected));
            switch (resultCode)
            {
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }

            return isConnected;
        }

        #endregion

        #region i3RemoveHidTrigger

        /// <summary>
        /// InvalidHandle becomes InvalidDeviceException here, the same type used for bad device
        /// handles elsewhere in this class.
        /// </summary>
        public static void RemoveHidTrigger(IntPtr handle)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3RemoveHidTrigger(handle) : NativeMethods.i3RemoveHidTrigger(handle));
            switch (resultCode)
            {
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

        #endregion

        #region i3DeviceOpen

        /// <summary>
        /// Opens the device synchronously and returns the openedFull flag the native call writes
        /// back. That flag can differ from the requested full value. saveUsageData is passed
        /// through unchanged.
        /// </summary>
        public static bool DeviceOpen(IntPtr handle, bool full, bool saveUsageData)
        {
            bool openedFull = false;
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceOpen(handle, full, saveUsageData, ref openedFull) : NativeMethods.i3DeviceOpen(handle, full, saveUsageData, ref openedFull));

            switch (resultCode)
            {
                case ResultCode.DeviceError:
                {
                    GetLastErrorCode(false);
                    GetLastErrorCode(true);
                    GetLastErrorText(false);

                    // For a device error, the message comes from the current thread's error text
                    // (argument true). The other cases read the text with false.
                    throw new DeviceErrorException(GetLastErrorText(true));
                }
                // DeviceNeedsReset and DeviceInUse share one exception type, so callers can tell
                // them apart only by the native message.
                case ResultCode.DeviceNeedsReset:
                case ResultCode.DeviceInUse:
                    throw new DeviceNeedsResetException(GetLastErrorText(false));
                case ResultCode.DeviceNotConnected:
                    throw new DeviceNotConnectedException(GetLastErrorText(false));
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(GetLastErrorText(false));
                case ResultCode.InvalidOperation:
                    throw new InvalidOperationException(GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
                // Of the methods here, only this synchronous open maps UsbDeviceNotHighSpeed.
                case ResultCode.UsbDeviceNotHighSpeed:
                    throw new UsbNotHighSpeedException(GetLastErrorText(false));
            }

            return openedFull;
        }

        #endregion

        #region i3DeviceOpenAsync

        /// <summary>
        /// Asynchronous open: handle, flags, callback and data go to the native side unchanged.
        /// Only OutOfMemory and LibraryError raise here.
        /// </summary>
        public static void DeviceOpen(IntPtr handle, bool full, bool saveUsageData, OpenEndCallback callback, IntPtr data)
        {
            ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceOpenAsync(handle, full, saveUsageData, callback, data) : NativeMethods.i3DeviceOpenAsync(handle, full, saveUsageData, callback, data));
            switch (resultCode)
            {
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Resources.StrLibraryError);
            }
        }

        #endregion

        #region i3DeviceAcquireFingerprint (captureOptions argument)

        /// <summary>
        /// Copies each capture option onto the params object the caller passes in. Because the
        /// fields are written into that same object, the caller's later StructureToPtr includes
        /// them. A null captureOptions throws NullReferenceException at the first read.
        /// </summary>
        private static void FillCaptureOptions(NativeAcquireParams nativeParams, CaptureOptions captureOptions)
        {
            nativeParams.ExtendedPrintType = captureOptions.ExtendedPrintType;
            nativeParams.RemoveHalos = captureOptions.RemoveHalos;
            nativeParams.PerformUpsideDownDetection = captureOptions.PerformUpsideDownDetection;
            nativeParams.SegmentCaptureEnd = captureOptions.SegmentCaptureEnd;
            nativeParams.SegmentPerFrame = captureOptions.SegmentPerFrame;
            nativeParams.SegmentationNfiqCaptureEnd = captureOptions.NfiqCaptureEnd;
            nativeParams.SegmentationNfiqPerFrame = captureOptions.NfiqPerFrame;
            nativeParams.SegmentationExtractPrintImagesCaptureEnd = captureOptions.ExtractPrintImagesCaptureEnd;
            nativeParams.SegmentationExtractPrintImagesPerFrame = captureOptions.ExtractPrintImagesPerFrame;
            nativeParams.SegmentationSpecifiedHand = captureOptions.SpecifiedHand;
            nativeParams.SegmentationLeftFinger = captureOptions.TwoFingerLeft;
            nativeParams.SegmentationRightFinger = captureOptions.TwoFingerRight;
            // MissingFingers is rebuilt on every call, and its own Size is set from its marshalled
            // size. No finger starts marked missing; only the fingers listed in
            // captureOptions.MissingFingers are switched on.
            nativeParams.MissingFingers = new NativeMissingFingers();
            nativeParams.MissingFingers.Size = Marshal.SizeOf(nativeParams.MissingFingers);

            // Each listed finger sets one flag. Duplicates just set the same flag again, an empty
            // list leaves every flag false, and a FingerType outside the ten named cases falls to
            // default and is ignored. A null list throws NullReferenceException from the foreach.
            foreach (FingerType missingFinger in captureOptions.MissingFingers)
            {
                switch (missingFinger)
                {
                    case FingerType.LeftIndex:
                        nativeParams.MissingFingers.LeftIndex = true;
                        break;
                    case FingerType.LeftLittle:
                        nativeParams.MissingFingers.LeftLittle = true;
                        break;
                    case FingerType.LeftMiddle:
                        nativeParams.MissingFingers.LeftMiddle = true;
                        break;
                    case FingerType.LeftRing:
                        nativeParams.MissingFingers.LeftRing = true;
                        break;
                    case FingerType.LeftThumb:
                        nativeParams.MissingFingers.LeftThumb = true;
                        break;
                    case FingerType.RightIndex:
                        nativeParams.MissingFingers.RightIndex = true;
                        break;
                    case FingerType.RightLittle:
                        nativeParams.MissingFingers.RightLittle = true;
                        break;
                    case FingerType.RightMiddle:
                        nativeParams.MissingFingers.RightMiddle = true;
                        break;
                    case FingerType.RightRing:
                        nativeParams.MissingFingers.RightRing = true;
                        break;
                    case FingerType.RightThumb:
                        nativeParams.MissingFingers.RightThumb = true;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region i3DeviceAcquireFingerprint (first overload)

        /// <summary>
        /// Synchronous capture for a standard print type. It builds NativeAcquireParams, copies it
        /// into unmanaged memory, lets the native call update it, then reads it back. Returns true
        /// unless the native side set Canceled: Canceled false after the call gives true, and
        /// Canceled true gives false.
        /// </summary>
        public static bool DeviceAcquireFingerprint(IntPtr handle, PrintType printType, CaptureOptions captureOptions, bool rescan)
        {
            bool accepted = true;
            NativeAcquireParams acquireParams = new NativeAcquireParams();
            // Size records the marshalled size of the params and is sent along with them to the
            // native call.
            acquireParams.Size = Marshal.SizeOf(acquireParams);
            acquireParams.PrintType = printType;
            acquireParams.IsRescan = rescan;
            acquireParams.Canceled = false;
            // This overload sends no custom size handle and always uses ScanMode.Slap; the other
            // overload supplies both values.
            acquireParams.CustomSize = IntPtr.Zero;
            acquireParams.ScanMode = ScanMode.Slap;
            FillCaptureOptions(acquireParams, captureOptions);

            // The unmanaged block is sized with the same Marshal.SizeOf, and the finally frees it
            // whether the call succeeds or throws.
            IntPtr acquireParamsptr = Marshal.AllocHGlobal(Marshal.SizeOf(acquireParams));
            try
            {
                // fDeleteOld is false because the block is newly allocated and holds no earlier
                // marshalled data.
                Marshal.StructureToPtr(acquireParams, acquireParamsptr, false);
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceAcquireFingerprint(handle, acquireParamsptr) : NativeMethods.i3DeviceAcquireFingerprint(handle, acquireParamsptr));
                switch (resultCode)
                {
                    case ResultCode.CalibrationError:
                        throw new DeviceNeedsCalibrationException(GetLastErrorText(false));
                    case ResultCode.DeviceError:
                        throw new DeviceErrorException(GetLastErrorText(false));
                    case ResultCode.DeviceNotConnected:
                        throw new DeviceNotConnectedException(GetLastErrorText(false));
                    case ResultCode.DeviceNotOpen:
                        throw new DeviceNotOpenException(GetLastErrorText(false));
                    case ResultCode.InvalidHandle:
                        throw new InvalidDeviceException(GetLastErrorText(false));
                    case ResultCode.InvalidOperation:
                        throw new InvalidOperationException(GetLastErrorText(false));
                    case ResultCode.InvalidParameter:
                        // An invalid parameter is reported against printType. The message is
                        // formatted with the print type value, and the native text is kept in the
                        // inner LiveScanException.
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.StrInvalidPrintType, printType), "printType", new LiveScanException(GetLastErrorText(false)));
                    case ResultCode.NeedWarmup:
                        throw new DeviceNeedsWarmupException(GetLastErrorText(false));
                    case ResultCode.NotInitialized:
                        throw new NotInitializedException(GetLastErrorText(false));
                    case ResultCode.NotLicensed:
                        throw new LicenseException(GetLastErrorText(false));
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }

                // Reached only when no listed code was thrown. Copying the block back into
                // acquireParams is what lets Canceled reflect the native result.
                Marshal.PtrToStructure(acquireParamsptr, acquireParams);
                accepted = !acquireParams.Canceled;
            }
            finally
            {
                Marshal.FreeHGlobal(acquireParamsptr);
            }
            return accepted;
        }

        #endregion

        #region i3DeviceAcquireFingerprint (second overload)

        /// <summary>
        /// Capture with a custom size handle and an explicit scan mode. The flow and the return
        /// value match the print-type overload; only the values placed in the params differ.
        /// </summary>
        public static bool DeviceAcquireFingerprint(IntPtr handle, IntPtr sizeHandle, ScanMode scanMode, CaptureOptions captureOptions, bool rescan)
        {
            bool accepted = true;
            NativeAcquireParams acquireParams = new NativeAcquireParams();
            acquireParams.Size = Marshal.SizeOf(acquireParams);
            // PrintType is set from -1 rather than a named member. In this overload the request is
            // described by CustomSize and ScanMode.
            acquireParams.PrintType = (PrintType)(-1);
            acquireParams.IsRescan = rescan;
            acquireParams.Canceled = false;
            acquireParams.CustomSize = sizeHandle;
            acquireParams.ScanMode = scanMode;
            FillCaptureOptions(acquireParams, captureOptions);

            IntPtr acquireParamsptr = Marshal.AllocHGlobal(Marshal.SizeOf(acquireParams));
            try
            {
                Marshal.StructureToPtr(acquireParams, acquireParamsptr, false);
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceAcquireFingerprint(handle, acquireParamsptr) : NativeMethods.i3DeviceAcquireFingerprint(handle, acquireParamsptr));
                switch (resultCode)
                {
                    case ResultCode.CalibrationError:
                        throw new DeviceNeedsCalibrationException(GetLastErrorText(false));
                    case ResultCode.DeviceError:
                        throw new DeviceErrorException(GetLastErrorText(false));
                    case ResultCode.DeviceNotConnected:
                        throw new DeviceNotConnectedException(GetLastErrorText(false));
                    case ResultCode.DeviceNotOpen:
                        throw new DeviceNotOpenException(GetLastErrorText(false));
                    case ResultCode.InvalidHandle:
                        throw new InvalidDeviceException(GetLastErrorText(false));
                    case ResultCode.InvalidOperation:
                        throw new InvalidOperationException(GetLastErrorText(false));
                    case ResultCode.InvalidParameter:
                        // Unlike the print-type overload, InvalidParameter here carries only the
                        // native text, with no parameter name or inner exception.
                        throw new ArgumentException(GetLastErrorText(false));
                    case ResultCode.NeedWarmup:
                        throw new DeviceNeedsWarmupException(GetLastErrorText(false));
                    case ResultCode.NotInitialized:
                        throw new NotInitializedException(GetLastErrorText(false));
                    case ResultCode.NotLicensed:
                        throw new LicenseException(GetLastErrorText(false));
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }
                Marshal.PtrToStructure(acquireParamsptr, acquireParams);
                accepted = !acquireParams.Canceled;
            }
            finally
            {
                Marshal.FreeHGlobal(acquireParamsptr);
            }
            return accepted;
        }

        #endregion

        #region i3DeviceAcquireFingerprintAsync (first overload)

        /// <summary>
        /// Starts a capture whose outcome is reported to the callback. This method returns nothing
        /// and does not read the params back.
        /// </summary>
        public static void DeviceAcquireFingerprint(IntPtr handle, PrintType printType, CaptureOptions captureOptions, bool rescan, AcquireEndCallback callback, IntPtr data)
        {
            NativeAcquireParams acquireParams = new NativeAcquireParams();
            acquireParams.Size = Marshal.SizeOf(acquireParams);
            acquireParams.PrintType = printType;
            acquireParams.IsRescan = rescan;
            acquireParams.Canceled = false;
            acquireParams.CustomSize = IntPtr.Zero;
            acquireParams.ScanMode = ScanMode.Slap;
            FillCaptureOptions(acquireParams, captureOptions);

            IntPtr acquireParamsptr = Marshal.AllocHGlobal(Marshal.SizeOf(acquireParams));
            try
            {
                Marshal.StructureToPtr(acquireParams, acquireParamsptr, false);
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceAcquireFingerprintAsync(handle, acquireParamsptr, callback, data) : NativeMethods.i3DeviceAcquireFingerprintAsync(handle, acquireParamsptr, callback, data));

                switch (resultCode)
                {
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }
            }
            finally
            {
                // The block is freed in the finally as soon as the native call returns, whether or
                // not a code was thrown.
                Marshal.FreeHGlobal(acquireParamsptr);
            }
        }

        #endregion

        #region i3DeviceAcquireFingerprintAsync (second overload)

        /// <summary>
        /// Asynchronous counterpart of the custom-size capture. The params are built the same way,
        /// and the unmanaged copy is freed when the call returns.
        /// </summary>
        public static void DeviceAcquireFingerprint(IntPtr handle, IntPtr sizeHandle, ScanMode scanMode, CaptureOptions captureOptions, bool rescan, AcquireEndCallback callback, IntPtr data)
        {
            NativeAcquireParams acquireParams = new NativeAcquireParams();
            acquireParams.Size = Marshal.SizeOf(acquireParams);
            acquireParams.PrintType = (PrintType)(-1);
            acquireParams.IsRescan = rescan;
            acquireParams.Canceled = false;
            acquireParams.CustomSize = sizeHandle;
            acquireParams.ScanMode = scanMode;
            FillCaptureOptions(acquireParams, captureOptions);

            IntPtr acquireParamsptr = Marshal.AllocHGlobal(Marshal.SizeOf(acquireParams));
            try
            {
                Marshal.StructureToPtr(acquireParams, acquireParamsptr, false);
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceAcquireFingerprintAsync(handle, acquireParamsptr, callback, data) : NativeMethods.i3DeviceAcquireFingerprintAsync(handle, acquireParamsptr, callback, data));

                switch (resultCode)
                {
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(acquireParamsptr);
            }
        }

        #endregion

        #region i3DeviceAddCustomSize

        /// <summary>
        /// Registers a custom image size with the device. Width and height come from size, and
        /// Handle starts at Zero. The whole block is read back after the call, so the returned
        /// ImageInformation carries whatever handle, dimensions, resolution and standard type the
        /// native side left there.
        /// </summary>
        public static ImageInformation DeviceAddCustomSize(IntPtr handle, Size size)
        {
            NativeImageInformation sampleImageInformation = new NativeImageInformation();
            sampleImageInformation.Size = Marshal.SizeOf(sampleImageInformation);
            sampleImageInformation.Height = size.Height;
            sampleImageInformation.Width = size.Width;
            // Resolution and StandardType are sent with fixed starting values. The values returned
            // come from the read-back, not from these assignments.
            sampleImageInformation.Resolution = 500;
            sampleImageInformation.StandardType = -1;
            sampleImageInformation.Handle = IntPtr.Zero;

            IntPtr sampleImageInformationptr = Marshal.AllocHGlobal(Marshal.SizeOf(sampleImageInformation));
            try
            {
                Marshal.StructureToPtr(sampleImageInformation, sampleImageInformationptr, false);
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceAddCustomSize(handle, sampleImageInformationptr) : NativeMethods.i3DeviceAddCustomSize(handle, sampleImageInformationptr));
                switch (resultCode)
                {
                    case ResultCode.CalibrationError:
                        // Here CalibrationError becomes the framework IOException, not the
                        // DeviceNeedsCalibrationException used by the capture methods.
                        throw new IOException(GetLastErrorText(false));
                    case ResultCode.DeviceError:
                        throw new DeviceErrorException(GetLastErrorText(false));
                    case ResultCode.DeviceNotOpen:
                        throw new DeviceNotOpenException(GetLastErrorText(false));
                    case ResultCode.InvalidHandle:
                        throw new InvalidDeviceException(GetLastErrorText(false));
                    case ResultCode.InvalidOperation:
                        throw new InvalidOperationException(GetLastErrorText(false));
                    case ResultCode.InvalidParameter:
                        // The parameter name "size" ties the error to the requested dimensions.
                        throw new ArgumentException(GetLastErrorText(false), "size");
                    case ResultCode.NotInitialized:
                        throw new NotInitializedException(GetLastErrorText(false));
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }
                Marshal.PtrToStructure(sampleImageInformationptr, sampleImageInformation);
            }
            finally
            {
                Marshal.FreeHGlobal(sampleImageInformationptr);
            }

            // Built after the finally from the managed object that PtrToStructure filled, so no
            // freed unmanaged memory is read here.
            return new ImageInformation(sampleImageInformation.Handle, new Size(sampleImageInformation.Width, sampleImageInformation.Height), sampleImageInformation.Resolution, sampleImageInformation.StandardType);
        }

        #endregion

        #region i3DeviceApplicationSavesCalibrationData

        /// <summary>
        /// Passes existing calibration bytes to the native side and registers the callback for
        /// saving calibration data. The callback is checked first; the byte array may be null or
        /// empty.
        /// </summary>
        public static void DeviceApplicationSavesCalibrationData(IntPtr handle, byte[] calibrationData, SaveCalibrationDataCallback saveCallback, IntPtr data)
        {
            if (saveCallback == null)
            {
                throw new ArgumentNullException("saveCallback", string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "callback"));
            }

            IntPtr calibrationDataPtr = IntPtr.Zero;
            int calibrationDataLen = 0;

            // Null or empty data sends IntPtr.Zero with length 0. Otherwise the bytes are copied
            // to an unmanaged block: for example, 1024 bytes give a 1024-byte block and a
            // calibrationDataLen of 1024.
            if (calibrationData != null && calibrationData.Length > 0)
            {
                calibrationDataPtr = Marshal.AllocHGlobal(calibrationData.Length);
                Marshal.Copy(calibrationData, 0, calibrationDataPtr, calibrationData.Length);
                calibrationDataLen = calibrationData.Length;
            }

            // The try begins after the allocation, so the finally frees the copy even when a
            // result code throws.
            try
            {
                ResultCode resultCode = (is64Bit ? NativeMethods64.i3DeviceApplicationSavesCalibrationData(handle, calibrationDataPtr, calibrationDataLen, saveCallback, data) : NativeMethods.i3DeviceApplicationSavesCalibrationData(handle, calibrationDataPtr, calibrationDataLen, saveCallback, data));
                switch (resultCode)
                {
                    case ResultCode.InvalidHandle:
                        throw new InvalidDeviceException(GetLastErrorText(false));
                    case ResultCode.InvalidOperation:
                        throw new InvalidOperationException(GetLastErrorText(false));
                    case ResultCode.NotInitialized:
                        throw new NotInitializedException(GetLastErrorText(false));
                    case ResultCode.OutOfMemory:
                        throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    case ResultCode.LibraryError:
                        throw new LibraryErrorException(Resources.StrLibraryError);
                }
            }
            finally
            {
                // Frees only when a block was allocated, matching the null or empty path that
                // never calls AllocHGlobal.
                if (calibrationDataPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(calibrationDataPtr);
                }
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
