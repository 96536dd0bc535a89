/*
 * Wraps native scanner-device calls for reading and writing device settings, recalculating a
 * region of an 8-bit image, and registering event callbacks. Each method other than
 * RecalculateRegion uses the shared is64Bit flag to choose between the NativeMethods64 and
 * NativeMethods bindings, calls the native entry point, then maps the returned ResultCode through
 * a switch to a managed exception. Getters pass a preinitialized local by ref and return whatever
 * value it holds after the call. RecalculateRegion checks Environment.Is64BitProcess instead, and
 * pairs LockBits with an unmanaged copy of a parameter structure, releasing both in finally
 * blocks. The event registration methods hand a delegate plus an opaque data pointer to native
 * code and keep no reference to either afterwards.
 */
#pragma warning disable 619
#define L10N_Enabled
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace CyvaTro.Libraries.SelvoNia
{
    internal static partial class LiveScanExternals
    {
        #region Public Methods
        /// <summary>
        /// Sends the mode to the native setter and throws only for the five codes listed. Any other
        /// code, success included, returns without any action. InvalidParameter becomes an
        /// ArgumentException carrying the native last-error text, so a mode value the library
        /// rejects surfaces as that exception type.
        /// </summary>
        public static void DeviceSetBandwidthControlMode(IntPtr handle, BandwidthControlMode value)
        {
            // Both bindings are called with the same arguments and must expose matching
            // signatures. A new setting therefore needs an entry in both binding classes,
            // otherwise this line fails to compile.
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetBandwidthControlMode(handle, value) : NativeMethods.i3DeviceSetBandwidthControlMode(handle, value);
            switch (errCode)
            {
                // Handle, parameter and initialization failures carry the library's last-error
                // text, so the message explains the native side's view of the failure.
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidParameter:
                    throw new ArgumentException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                // OutOfMemory and LibraryError use fixed localized resource strings rather than
                // the last-error text, so the message is the same on every call.
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Reads a flag through a ref argument. Only the four listed error codes throw.
        /// NotLicensed, NeedWarmup and every unlisted code, success included, return the current
        /// value of the local, which is false unless native code wrote to it.
        /// </summary>
        public static bool DeviceGetCalculateDataPresent(IntPtr handle)
        {
            // A ref argument must be definitely assigned before the call. This initial false is
            // also the result whenever native code leaves the value untouched.
            var returnValue = false;
            
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetCalculateDataPresent(handle, ref returnValue) : NativeMethods.i3DeviceGetCalculateDataPresent(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                // Listing these two codes beside default changes nothing at run time. It shows
                // that, for a read, they are treated like success rather than thrown.
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                default:
                    return returnValue;
            }
        }
        /// <summary>
        /// Writes the flag and throws on the four listed codes. Unlike the getter, it has no
        /// explicit NotLicensed or NeedWarmup case, but those codes still fall out of the switch
        /// without throwing.
        /// </summary>
        public static void DeviceSetCalculateDataPresent(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetCalculateDataPresent(handle, value) : NativeMethods.i3DeviceSetCalculateDataPresent(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Same read pattern as DeviceGetCalculateDataPresent: the result starts as false, the same
        /// four codes throw, and all other codes return the local.
        /// </summary>
        public static bool DeviceGetButtonsEnabled(IntPtr handle)
        {
            var returnValue = false;

            var errCode = is64Bit ? NativeMethods64.i3DeviceGetButtonsEnabled(handle, ref returnValue) : NativeMethods.i3DeviceGetButtonsEnabled(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                default:
                    return returnValue;
            }
        }
        /// <summary>
        /// Same write pattern as the other boolean setters. A code outside the four mapped cases
        /// returns without any signal to the caller.
        /// </summary>
        public static void DeviceSetButtonsEnabled(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetButtonsEnabled(handle, value) : NativeMethods.i3DeviceSetButtonsEnabled(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Reads the flag through the shared getter pattern: four codes throw, and anything else
        /// returns the value native code left in the local, or false.
        /// </summary>
        public static bool DeviceGetHidTriggerEnabled(IntPtr handle)
        {
            var returnValue = false;

            var errCode = is64Bit ? NativeMethods64.i3DeviceGetHidTriggerEnabled(handle, ref returnValue) : NativeMethods.i3DeviceGetHidTriggerEnabled(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                default:
                    return returnValue;
            }
        }
        /// <summary>
        /// Writes the flag with the same four-code mapping as the other boolean setters.
        /// </summary>
        public static void DeviceSetHidTriggerEnabled(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetHidTriggerEnabled(handle, value) : NativeMethods.i3DeviceSetHidTriggerEnabled(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Maps more codes than the other setters. Device errors, a disconnected device, a device
        /// that is not open, an invalid operation and an invalid parameter each get their own
        /// exception type, so callers can tell a device-state problem from a rejected firmware
        /// handle. firmwareHandle is passed to native code as given.
        /// </summary>
        public static void DeviceSetFirmware(IntPtr handle, IntPtr firmwareHandle)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetFirmware(handle, firmwareHandle) : NativeMethods.i3DeviceSetFirmware(handle, firmwareHandle);
            switch (errCode)
            {
                case ResultCode.DeviceError:
                    throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.DeviceNotConnected:
                    throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.DeviceNotOpen:
                    throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidOperation:
                    // The full namespace makes this throw the framework InvalidOperationException,
                    // whatever other types of that simple name are in scope.
                    throw new System.InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidParameter:
                    throw new ArgumentException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Uses break and a trailing return instead of returning from the switch. The result is the
        /// same as in the earlier getters: unlisted codes, NotLicensed and NeedWarmup all return
        /// the local, which is false unless native code wrote it.
        /// </summary>
        public static bool DeviceGetKeepLightOn(IntPtr handle)
        {
            var returnValue = false;
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetKeepLightOn(handle, ref returnValue) : NativeMethods.i3DeviceGetKeepLightOn(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Writes the flag with the standard four-code mapping. Other codes return silently.
        /// </summary>
        public static void DeviceSetKeepLightOn(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetKeepLightOn(handle, value) : NativeMethods.i3DeviceSetKeepLightOn(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// The result starts at 0.0, and that value comes back whenever native code does not write
        /// the ref argument. A caller therefore cannot tell a real threshold of zero from an
        /// unwritten one by the value alone.
        /// </summary>
        public static double DeviceGetPlatenClearThreshold(IntPtr handle)
        {
            var returnValue = 0.0;
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetPlatenClearThreshold(handle, ref returnValue) : NativeMethods.i3DeviceGetPlatenClearThreshold(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Only setter here that puts the rejected value into the InvalidParameter message. Other
        /// failures follow the standard mapping.
        /// </summary>
        public static void DeviceSetPlatenClearThreshold(IntPtr handle, double value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetPlatenClearThreshold(handle, value) : NativeMethods.i3DeviceSetPlatenClearThreshold(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidParameter:
                    // The native last-error text is kept as the inner exception, so it stays
                    // available while the outer message names the bad value.
                    var ex = new LiveScanException(LiveScanExternals.GetLastErrorText(false));
                    // The resource format is filled with invariant culture, so a rejected 0.75
                    // appears as "0.75" even under a culture that writes "0,75". nameof(value)
                    // sets ParamName to "value".
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrInvalidPlatenClearThreshold, value), nameof(value), ex);
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Reads the flag with the break-then-return getter pattern. The result is false unless
        /// native code wrote it.
        /// </summary>
        public static bool DeviceGetRollOneWay(IntPtr handle)
        {
            var returnValue = false;
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetRollOneWay(handle, ref returnValue) : NativeMethods.i3DeviceGetRollOneWay(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Writes the flag. Only the four standard codes throw.
        /// </summary>
        public static void DeviceSetRollOneWay(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetRollOneWay(handle, value) : NativeMethods.i3DeviceSetRollOneWay(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Reads an enum through a ref argument. Only the four standard codes throw.
        /// </summary>
        public static SlapSpeed DeviceGetSlapSpeed(IntPtr handle)
        {
            // HighQuality is the starting value, so it is returned whenever native code leaves the
            // argument untouched, including on NotLicensed and NeedWarmup.
            SlapSpeed slapSpeed = SlapSpeed.HighQuality;
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetSlapSpeed(handle, ref slapSpeed) : NativeMethods.i3DeviceGetSlapSpeed(handle, ref slapSpeed);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                    break;
            }
            return slapSpeed;
        }
        /// <summary>
        /// InvalidParameter becomes a plain ArgumentException with the native text. Unlike the
        /// threshold setter, it neither includes the rejected value nor names the parameter.
        /// </summary>
        public static void DeviceSetSlapSpeed(IntPtr handle, SlapSpeed slapSpeed)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetSlapSpeed(handle, slapSpeed) : NativeMethods.i3DeviceSetSlapSpeed(handle, slapSpeed);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.InvalidParameter:
                    throw new ArgumentException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Reads the flag with the break-then-return pattern. A default of false is returned when
        /// native code does not write it.
        /// </summary>
        public static bool DeviceGetSplicerEnabled(IntPtr handle)
        {
            var returnValue = false;
            var errCode = is64Bit ? NativeMethods64.i3DeviceGetSplicerEnabled(handle, ref returnValue) : NativeMethods.i3DeviceGetSplicerEnabled(handle, ref returnValue);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NeedWarmup:
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Writes the flag with the standard four-code mapping.
        /// </summary>
        public static void DeviceSetSplicerEnabled(IntPtr handle, bool value)
        {
            var errCode = is64Bit ? NativeMethods64.i3DeviceSetSplicerEnabled(handle, value) : NativeMethods.i3DeviceSetSplicerEnabled(handle, value);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
            }
        }
        /// <summary>
        /// Takes an 8bpp indexed bitmap, a region and a callback, and copies image geometry, region
        /// bounds and a pixel pointer into a parameter structure. It marshals the structure into
        /// unmanaged memory and runs the native recalculation, which may invoke the callback during
        /// the call. Afterwards it copies the structure back. Cleanup is nested so that the
        /// unmanaged block is freed before the bitmap is unlocked, on both success and exception
        /// paths.
        /// </summary>
        public static void RecalculateRegion(Bitmap image, Rectangle region, RecalculateRegionCallback callback)
        {
            // All argument checks run before LockBits and AllocHGlobal, so a rejected argument
            // leaves nothing locked or allocated.
            if (image == null)
                throw new ArgumentNullException("image", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(image)));
            // Only 8-bit indexed images are accepted, matching the format LockBits requests below.
            // A 24bpp image, for example, is rejected rather than converted.
            if (image.PixelFormat != PixelFormat.Format8bppIndexed)
                throw new ArgumentException(Properties.Resources.StrImageNot8bpp, nameof(image));
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));

            // The structure is filled in two phases: geometry before the lock, and the pixel
            // pointer and stride after it, because those come from the BitmapData.
            var recalculateRegionParameters = new NativeRecalculateRegionParams();
            // Size stores the structure's marshaled byte count, the same figure used for the
            // unmanaged allocation below.
            recalculateRegionParameters.Size = Marshal.SizeOf<NativeRecalculateRegionParams>(recalculateRegionParameters);
            recalculateRegionParameters.ImageHeight = image.Height;
            recalculateRegionParameters.ImageWidth = image.Width;
            recalculateRegionParameters.RegionTop = region.Top;
            recalculateRegionParameters.RegionLeft = region.Left;
            recalculateRegionParameters.RegionHeight = region.Height;
            recalculateRegionParameters.RegionWidth = region.Width;
            
            // Locks the whole image rather than only the region, because native code receives the
            // full width, height and stride along with the region bounds inside them.
            BitmapData bitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
            try
            {
                // Scan0 is valid only while the bits stay locked. The outer finally keeps the lock
                // in place until the native call has returned.
                recalculateRegionParameters.ImageData = bitmapData.Scan0;
                // Stride is the byte length of one row including padding. For an 8bpp image 501
                // pixels wide it is 504, because GDI+ rows are padded to a multiple of four bytes.
                recalculateRegionParameters.ImageStride = bitmapData.Stride;
                recalculateRegionParameters.ImageResolution = 500;
                // Unmanaged block sized to the marshaled structure. The inner finally frees it
                // even if the native call or an exception mapping throws.
                IntPtr recalculateRegionParametersPtr = Marshal.AllocHGlobal(Marshal.SizeOf<NativeRecalculateRegionParams>(recalculateRegionParameters));
                try
                {
                    // fDeleteOld is false because the newly allocated block holds no earlier
                    // structure whose contents would need releasing.
                    Marshal.StructureToPtr<NativeRecalculateRegionParams>(recalculateRegionParameters, recalculateRegionParametersPtr, false);

                    // IntPtr.Zero is passed as the user-data argument, so no context pointer is
                    // supplied with the callback. The delegate only needs to stay alive for this
                    // synchronous call, and the callback parameter does that.
                    var errCode = Environment.Is64BitProcess ? NativeMethods64.i3RecalculateRegion(recalculateRegionParametersPtr, callback, IntPtr.Zero) : NativeMethods.i3RecalculateRegion(recalculateRegionParametersPtr, callback, IntPtr.Zero);
                    switch (errCode)
                    {
                        // Only InvalidParameter and OutOfMemory throw. NullParameter, success and
                        // every other code go on to copy the structure back.
                        case ResultCode.InvalidParameter:
                            throw new ArgumentException(LiveScanExternals.GetLastErrorText(false));
                        case ResultCode.OutOfMemory:
                            throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                        case ResultCode.NullParameter:
                        default:
                            // Copies the values native code may have written back into the
                            // existing managed instance. This overload fills an object in place,
                            // which works only when NativeRecalculateRegionParams is a formatted
                            // class rather than a struct.
                            Marshal.PtrToStructure<NativeRecalculateRegionParams>(recalculateRegionParametersPtr, recalculateRegionParameters);
                            break;
                    }
                }
                finally
                {
                    // Freed inside the outer try, so the block is released before UnlockBits runs.
                    Marshal.FreeHGlobal(recalculateRegionParametersPtr);
                }
            }
            finally
            {
                // Unlocked last, after the native call is done with Scan0, so the pixel pointer
                // stays valid for the whole call.
                image.UnlockBits(bitmapData);
            }
        }

        /// <summary>
        /// Registers a per-device native callback with an opaque data pointer passed through
        /// unchanged. The null check is done here because a NullParameter code from native code
        /// does not throw below. This method keeps no reference to callback, so if native code
        /// calls it later, the caller must keep the delegate reachable to stop the garbage
        /// collector from collecting it.
        /// </summary>
        public static void AddEventHandlerButtonDown(IntPtr handle, ButtonDownEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerButtonDown(handle, callback, data) : NativeMethods.i3AddEventHandlerButtonDown(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                // NotLicensed, NullParameter and NeedWarmup return normally, exactly as success
                // does. The caller gets no sign that any of these codes occurred.
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Same registration pattern as AddEventHandlerButtonDown, with the same null check, error
        /// mapping and delegate-lifetime requirement.
        /// </summary>
        public static void AddEventHandlerButtonUp(IntPtr handle, ButtonUpEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerButtonUp(handle, callback, data) : NativeMethods.i3AddEventHandlerButtonUp(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;

            }
        }
        /// <summary>
        /// Registers a capture-begin callback. The caller must keep the DeviceEventCallback
        /// reachable for as long as native code may call it.
        /// </summary>
        public static void AddEventHandlerCaptureBegin(IntPtr handle, DeviceEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerCaptureBegin(handle, callback, data) : NativeMethods.i3AddEventHandlerCaptureBegin(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Registers a capture-end callback with the standard registration mapping. Three non-error
        /// codes fall through silently.
        /// </summary>
        public static void AddEventHandlerCaptureEnd(IntPtr handle, CaptureEndEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerCaptureEnd(handle, callback, data) : NativeMethods.i3AddEventHandlerCaptureEnd(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Registers a clear-platen callback. The data pointer is forwarded untouched for native
        /// code to hand back.
        /// </summary>
        public static void AddEventHandlerClearPlaten(IntPtr handle, ClearPlatenEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerClearPlaten(handle, callback, data) : NativeMethods.i3AddEventHandlerClearPlaten(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Registration without a device handle, so InvalidHandle is absent from the mapping and
        /// only three codes throw. An invalid handle cannot occur here because none is passed.
        /// </summary>
        public static void AddEventHandlerDeviceAdded(DeviceAddedEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerDeviceAdded(callback, data) : NativeMethods.i3AddEventHandlerDeviceAdded(callback, data);
            switch (errCode)
            {
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Registers a per-device information-change callback with the standard null check and
        /// four-code error mapping.
        /// </summary>
        public static void AddEventHandlerDeviceInformationChange(IntPtr handle, DeviceInformationChangeEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerDeviceInformationChange(handle, callback, data) : NativeMethods.i3AddEventHandlerDeviceInformationChange(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        /// <summary>
        /// Registers a frame-available callback. Like the other registrations, it throws only for
        /// the four mapped codes, and the delegate must outlive any later native calls.
        /// </summary>
        public static void AddEventHandlerFrameAvailable(IntPtr handle, FrameAvailableEventCallback callback, IntPtr data)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", string.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, nameof(callback)));
            var errCode = is64Bit ? NativeMethods64.i3AddEventHandlerFrameAvailable(handle, callback, data) : NativeMethods.i3AddEventHandlerFrameAvailable(handle, callback, data);
            switch (errCode)
            {
                case ResultCode.InvalidHandle:
                    throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.NotInitialized:
                    throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
                case ResultCode.OutOfMemory:
                    throw new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
                case ResultCode.LibraryError:
                    throw new LibraryErrorException(Properties.Resources.StrLibraryError);
                case ResultCode.NotLicensed:
                case ResultCode.NullParameter:
                case ResultCode.NeedWarmup:
                    break;
            }
        }
        #endregion
    }
}
