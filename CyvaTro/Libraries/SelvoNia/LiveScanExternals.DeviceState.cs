using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia {
	internal static partial class LiveScanExternals {
		#region LiveScanPlus Calls

		/// <summary>Controls the device itself</summary>
		public static void DeviceSetUsageData(IntPtr handle, Usage usage, Int32 value) {
			// is64Bit picks the binding for the running process, so both bindings must keep the
			// same signature and argument order. The Usage value travels as an Int32 under the
			// Operations category.
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetUsageData(handle, UsageCategory.Operations, (Int32) usage, value) : LiveScanExternals.NativeMethods.i3DeviceSetUsageData(handle, UsageCategory.Operations, (Int32) usage, value);
			switch (r) {
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidParameter:
					// The parameter name "value" must match this method's parameter. The native
					// error text is kept as the inner LiveScanException, while the message shows
					// the rejected value.
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidUsageValue, value), "value", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					// Out-of-memory and library errors carry fixed resource text instead of the
					// library's last error text.
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>The light source hour data counter represents the number of hours that the light source for the
		///   device should stay active.  It resets upon calibration, and can be examined periodically to determine
		///   whether to spin down the device and prolong light source life, or to recalibrate the device due to
		///   data subtraction drift.</summary>
		public static void DeviceSetUsageData(IntPtr handle, DeviceHour deviceHour, Int32 value) {
			// This uses the same native entry point as the Usage overload and is told apart only
			// by the Light category. The C# overload is chosen by the enum type of the second
			// argument.
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetUsageData(handle, UsageCategory.Light, (Int32) deviceHour, value) : LiveScanExternals.NativeMethods.i3DeviceSetUsageData(handle, UsageCategory.Light, (Int32) deviceHour, value);
			switch (r) {
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidParameter:
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidUsageValue, value), "value", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Only needs to be called if a usage data field (e.g., LightSourceHourCount) has been modified
		///   and needs to be committed to the device.</summary>
		public static void DeviceSaveUsageData(IntPtr handle) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSaveUsageData(handle) : LiveScanExternals.NativeMethods.i3DeviceSaveUsageData(handle);
			switch(r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.InvalidData:
				// These codes, and any code not listed, end the method normally, so the caller
				// cannot tell them apart from a plain success.
				case ResultCode.DeviceNeedsReset:
					break;
			}
		}

		/// <summary>The host software needs to wait until the device is warmed up before performing a capture,
		///   calibration, or any other operation that relies on light output.</summary>
		public static WarmedUpState DeviceGetWarmedUpState(IntPtr handle) {
			// Unknown stays the answer if the native call does not write the value. NeedWarmup,
			// NotLicensed and any other unlisted code return without an exception.
			WarmedUpState result = WarmedUpState.Unknown;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetWarmedUpState(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetWarmedUpState(handle, ref result);
			switch(r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}
			return result;
		}

		/// <summary>Returns a Boolean value that describes whether the device can be calibrated.
		///   For multi-camera devices, the device usually cannot be calibrated by default or if any cameras
		///   are off.</summary>
		public static Boolean DeviceCanCalibrate(IntPtr handle) {
			// false is returned for any result code not listed below unless the native call wrote
			// true.
			Boolean result = false;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceCanCalibrate(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceCanCalibrate(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
			return result;
		}

		/// <summary>Returns a DateTime value that gets updated when the device is calibrated.  Returns null if the device
		///   is uncalibrated.</summary>
		public static DateTime? DeviceCalibrationDateTime(IntPtr handle) {
			// This is left at zero if the native call does not write it, and the check below turns
			// zero into null.
			Int32 timeInSeconds = 0;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceCalibrationDateTime(handle, ref timeInSeconds) : LiveScanExternals.NativeMethods.i3DeviceCalibrationDateTime(handle, ref timeInSeconds);
			switch (r) {
				case ResultCode.CalibrationError:
					// A calibration error surfaces as System.IO.IOException rather than one of the
					// library's own exception types, so callers must catch it separately.
					throw new IOException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
			// It's possible, if the device is uncalibrated, to get a valid return code but zero time, in which
			//   case we just return null.  Integer value = 0 is 1/1/1970, even though we treat it as a Nullable value.
			if (timeInSeconds != 0) {
				// Seconds are counted from 1970-01-01 00:00:00. For example, 86400 gives
				// 1970-01-02 00:00:00, and Int32.MaxValue gives 2038-01-19 03:14:07, the latest
				// date this field can hold. Negative counts give dates before 1970. The result has
				// DateTimeKind.Unspecified, so no time zone is attached.
				return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(Convert.ToDouble(timeInSeconds));
			} else {
				return null;
			}
		}

		/// <summary>Determines whether or not to warn the user that the device needs to be calibrated.</summary>
		public static CalibrationStatus DeviceCalibrationStatus(IntPtr handle, Size? size) {
			NativeCalibrationStatus result = new NativeCalibrationStatus();
			// The structure carries its own byte count, taken from the marshaled layout rather
			// than the managed size. It has to be set before StructureToPtr so the value is copied
			// into the buffer. Adding or reordering fields changes this number and the buffer size
			// together.
			result.Size = Marshal.SizeOf(result);
			// A null size sends zero height and width; the structure is passed to the native call
			// either way.
			result.Height = (size.HasValue) ? size.Value.Height : 0;
			result.Width  = (size.HasValue) ? size.Value.Width : 0;
			result.CalibrationRequired = false;
			result.CalibrationRecommended = false;
			// The buffer is unmanaged and sized from the marshaled layout. The finally block frees
			// it on every path, including the exceptions thrown for the error codes below.
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(result));
			try {
				// This is false because the newly allocated buffer holds no earlier copy of the
				// structure whose fields would need releasing. Its contents are uninitialized, so
				// passing true would act on whatever bytes happen to be there.
				Marshal.StructureToPtr(result, ptr, false);

				ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceCalibrationStatus(handle, ptr) : LiveScanExternals.NativeMethods.i3DeviceCalibrationStatus(handle, ptr);
				switch (r) {
					case ResultCode.DeviceNotOpen:
						throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
					case ResultCode.InvalidHandle:
						throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
					case ResultCode.NotInitialized:
						throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
					case ResultCode.OutOfMemory:
						throw new OutOfMemoryException(Resources.StrInsufficientMemory);
					case ResultCode.LibraryError:
						throw new LibraryErrorException(Resources.StrLibraryError);
				}

				// PtrToStructure with an existing object fills that object in place. This only
				// works when NativeCalibrationStatus is a class with a defined layout; a struct
				// would be rejected with an ArgumentException. After this call the two calibration
				// flags hold what the native call wrote into the buffer.
				Marshal.PtrToStructure(ptr, result);
			} finally {
				Marshal.FreeHGlobal(ptr);
			}

			// Only the two flags are returned; the Height and Width read back from the buffer are
			// dropped.
			return new CalibrationStatus(result.CalibrationRequired, result.CalibrationRecommended);
		}

		/// <summary>Returns a Boolean value that describes whether the device has buttons.</summary>
		public static Boolean DeviceButtonsAvailable(IntPtr handle) {
			Boolean result = false;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceButtonsAvailable(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceButtonsAvailable(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
			return result;
		}

		/// <summary>Resets the bandwidth control to not start scanning again for another operation.
		///   This function is crucial when LiveScan is bandwidth controlled if you ever want to capture again.</summary>
		public static void DeviceResetBandwidth(IntPtr handle) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceResetBandwidth(handle) : LiveScanExternals.NativeMethods.i3DeviceResetBandwidth(handle);
			switch (r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidOperation:
					// InvalidOperation maps onto the framework's InvalidOperationException, not a
					// LiveScan-specific type.
					throw new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				// NullParameter, NotLicensed and NeedWarmup return normally with no exception,
				// like any code not listed.
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
					break;
			}
		}

		/// <summary>Captures to an internal buffer; such a capture can then be accessed via DeviceGetLastCapture.</summary>
		public static void DeviceTrigger(IntPtr handle) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceTrigger(handle) : LiveScanExternals.NativeMethods.i3DeviceTrigger(handle);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Uploads the device firmware.  Should only be used by software addins.</summary>
		public static void DeviceUpgradeFirmware(IntPtr handle) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceUpgradeFirmware(handle) : LiveScanExternals.NativeMethods.i3DeviceUpgradeFirmware(handle);
			switch(r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidOperation:
					throw new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.InvalidData:
				case ResultCode.DeviceNeedsReset:
				case ResultCode.InvalidLedState:
				case ResultCode.InvalidLedType:
					// The data, reset and LED codes return normally, so a completed call alone
					// does not show which of these the library reported.
					break;
			}
		}

		/// <summary>Determines if the firmware on the connected device is the same as the firmware in this
		///   version of the SDK. A false indicates that there should be a proceed with firmware upgrade
		///   (see: i3DeviceUpgradeFirmware()) or to evacuate the firmware updater and possibly contact the SDK vendor
		///   about which firmware version to expect with this SDK.</summary>
		public static Boolean DeviceIsCurrentFirmwareVersion(IntPtr handle) {
			// This starts as true, so any result code not listed below leaves the method reporting
			// the firmware as current, unless the native call wrote false.
			Boolean result = true;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceIsCurrentFirmwareVersion(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceIsCurrentFirmwareVersion(handle, ref result);
			switch (r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
			return result;
		}

		/// <summary>Sets the firmware on the connected device to the firmware internal to this version of the SDK.
		///   Should only be used by software addins.</summary>
		public static void DeviceSetCurrentFirmware(IntPtr handle) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetCurrentFirmware(handle) : LiveScanExternals.NativeMethods.i3DeviceSetCurrentFirmware(handle);
			switch(r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidOperation:
					throw new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.InvalidData:
				case ResultCode.DeviceNeedsReset:
				case ResultCode.InvalidLedState:
				case ResultCode.InvalidLedType:
					// As with DeviceUpgradeFirmware, these codes and any unlisted code return
					// without an exception.
					break;
			}
		}

		/// <summary>Queries the state of a device's LED.</summary>
		public static LedState DeviceGetLedState(IntPtr handle, Led led) {
			// Off is returned if the native call does not write the state, including for the codes
			// that fall through below.
			LedState result = LedState.Off;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetLedState(handle, led, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetLedState(handle, led, ref result);
			switch(r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidLedType:
					// An unknown LED becomes an ArgumentException naming led; the library's text
					// is kept as the inner exception.
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidLed, led), "led", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.NotLicensed:
				default:
					break;
			}
			return result;
		}

		/// <summary>Sets the state for a device's LED.</summary>
		public static void DeviceSetLedState(IntPtr handle, Led led, LedState ledState) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetLedState(handle, led, ledState) : LiveScanExternals.NativeMethods.i3DeviceSetLedState(handle, led, ledState);
			switch(r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidLedType:
					// Each invalid argument names its own parameter, so callers can tell a bad LED
					// from a bad state.
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidLed, led), "led", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.InvalidLedState:
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidLedState, ledState), "ledState", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);

				case ResultCode.DeviceNeedsReset:
				case ResultCode.InvalidData:
				// Unlike the other setters here, DeviceNotOpen is accepted without an exception,
				// as are DeviceNeedsReset and InvalidData.
				case ResultCode.DeviceNotOpen:
					break;
			}
		}

		/// <summary>Queries the state of the currently selected image output schema.</summary>
		public static SchemaState DeviceGetSchemaState(IntPtr handle) {
			// Other is returned for any result code that falls through without the native call
			// writing a schema.
			SchemaState result = SchemaState.Other;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetSchemaState(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetSchemaState(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}
			return result;
		}

		/// <summary>Sets the active image output schema that is being used to capture.</summary>
		public static void DeviceSetSchemaState(IntPtr handle, SchemaState schemaState) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetSchemaState(handle, schemaState) : LiveScanExternals.NativeMethods.i3DeviceSetSchemaState(handle, schemaState);
			switch (r) {
				case ResultCode.DeviceError:
					throw new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidParameter:
					// The message shows the rejected schema state, and the library's text becomes
					// the inner exception.
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidSchemaState, schemaState), "schemaState", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Queries the LiveScanPlus option to allow the library's calibration data to be stored within an
		///   operating system's virtualization folder: %userprofile%\AppData\Local\VirtualStore.  This option is
		///   provided in LFDMAIN.INI; its default value is false.  All other virtualization options are no longer
		///   supported (UseRAMBasedVirtualization, UseLocalAppDataVirtualization,
		///   UseCurrentUserVirtualizationFolder).</summary>
		public static Boolean DeviceGetAllowVirtualizedCalibrationFolder(IntPtr handle) {
			// false is returned for codes that fall through unless the native call wrote true.
			Boolean result = false;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetAllowVirtualizedCalibrationFolder(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetAllowVirtualizedCalibrationFolder(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}
			return result;
		}

		/// <summary>Ensures that all library and ISI operations for calibration are completed to a local user folder.
		///   Calibration data will still be propagated to the virtualization area if this function appropriately and
		///   a warning will be logged (see ilog.log).  This function can only be used with non-network accessible
		///   devices.</summary>
		public static void DeviceSetAllowVirtualizedCalibrationFolder(IntPtr handle, Boolean value) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetAllowVirtualizedCalibrationFolder(handle, value) : LiveScanExternals.NativeMethods.i3DeviceSetAllowVirtualizedCalibrationFolder(handle, value);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Returns true if uploading continuously until a timeout is desired and false otherwise.
		///   If the device has buttons, then this option is forcibly set to false (and this intf will return false).
		///   The stillTime indicates how long the device should remain still before capturing.</summary>
		public static Boolean DeviceGetAutoTriggerEnabled(IntPtr handle) {
			// false is returned for codes that fall through unless the native call wrote true.
			Boolean result = false;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetAutoTriggerEnabled(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetAutoTriggerEnabled(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}
			return result;
		}

		/// <summary>Sets whether continuous capturing is desired.  The stillTime indicates how long the device should
		///   remain still before capturing.</summary>
		public static void DeviceSetAutoTriggerEnabled(IntPtr handle, Boolean value) {
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetAutoTriggerEnabled(handle, value) : LiveScanExternals.NativeMethods.i3DeviceSetAutoTriggerEnabled(handle, value);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Returns how long a stream of frames should be still before completing an auto-capture background
		///   stream that is maintained while the device is idling. This stream exists for both devices with buttons and
		///   devices without.  The auto-capture state indicates how a stream of frames is filtered to produce an
		///   auto-capture.</summary>
		public static TimeSpan DeviceGetAutoTriggerStillTime(IntPtr handle) {
			Int32 workingStill = 0;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetAutoTriggerStillTime(handle, ref workingStill) : LiveScanExternals.NativeMethods.i3DeviceGetAutoTriggerStillTime(handle, ref workingStill);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}

			// The native value is in milliseconds, so 500 gives a half-second span. Codes that
			// fall through leave it at zero, which gives TimeSpan.Zero.
			return TimeSpan.FromMilliseconds(Convert.ToDouble(workingStill));
		}

		/// <summary>
		/// Sets how long frames must be still before an auto-capture completes, sent to the library
		/// in whole milliseconds. An InvalidParameter result becomes an ArgumentException naming
		/// value, with the library's error text as the inner exception.
		/// </summary>
		public static void DeviceSetAutoTriggerStillTime(IntPtr handle, TimeSpan value) {
			// Convert.ToInt32 rounds the fractional millisecond to the nearest integer, with ties
			// going to the even value: 1.5 ms becomes 2, and 2.5 ms also becomes 2. A span longer
			// than Int32.MaxValue milliseconds, about 24.8 days, throws OverflowException here
			// before the native call is made. Negative spans are passed on as negative
			// milliseconds.
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceSetAutoTriggerStillTime(handle, Convert.ToInt32(value.TotalMilliseconds)) : LiveScanExternals.NativeMethods.i3DeviceSetAutoTriggerStillTime(handle, Convert.ToInt32(value.TotalMilliseconds));
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.InvalidParameter:
					// The message shows the TimeSpan as given, not the rounded millisecond count
					// that was sent.
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, Resources.StrInvalidAutoTriggerStillTime, value), "value", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
			}
		}

		/// <summary>Returns the software bandwidth control mode of the SDK.  This is different from the hardware
		///   bandwidth controller; this function allows OEMs to queue up captures without opening the device or
		///   automatic wait for a device bus access collision resolution (hardware bandwidth controller scenario) or
		///   automatically retry a USB device enumeration/opening (software bandwidth controller scenario).  These
		///   scenarios are multiple applications using the device at the same time and the device is disconnected and
		///   reconnected.  This data is programmed into the Device SDK Addin as it is opened.  All Addins for
		///   OEMs must call DeviceSetBandwidthControlMode to set their own desired software bandwidth control mode.
		///   All other third party applications should observe this bandwidth control mode.</summary>
		public static BandwidthControlMode DeviceGetBandwidthControlMode(IntPtr handle) {
			// None is returned for any result code that falls through without the native call
			// writing a mode.
			BandwidthControlMode result = BandwidthControlMode.None;
			ResultCode r = (is64Bit) ? LiveScanExternals.NativeMethods64.i3DeviceGetBandwidthControlMode(handle, ref result) : LiveScanExternals.NativeMethods.i3DeviceGetBandwidthControlMode(handle, ref result);
			switch (r) {
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.NotInitialized:
					throw new NotInitializedException(LiveScanExternals.GetLastErrorText(false));
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException(Resources.StrLibraryError);
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				default:
					break;
			}
			return result;
		}
		#endregion
	}
}
