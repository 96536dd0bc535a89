/*
 * Wraps the native live-scan device API in managed methods that pick the 64-bit or 32-bit binding
 * through is64Bit, make the call, and turn the returned ResultCode into either a result or a typed
 * exception. Device, handle and initialization failures throw with text from GetLastErrorText,
 * while OutOfMemory and LibraryError throw with fixed resource strings. Codes a method does not
 * list fall through to its normal path. Most methods that read a native structure follow one
 * sequence: build the managed structure, store its marshaled size in Size, copy it into an
 * unmanaged block, let the native call fill it, copy it back and free the block in finally. The
 * callback overloads only start the native operation and check its start code, and the firmware
 * query gathers versions through a callback during its call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia;

internal static partial class LiveScanExternals
{
	/// <summary>
	/// Asks the native library to drop a custom image size. The native call receives the height
	/// first and then the width. Success and every code in the final group return quietly.
	/// </summary>
	public static void DeviceRemoveCustomSize(
		nint handle,
		Size size
	)
	{
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceRemoveCustomSize
			(
				handle,
				size.Height,
				size.Width
			)
			: NativeMethods.i3DeviceRemoveCustomSize
			(
				handle,
				size.Height,
				size.Width
			);

		switch (code)
		{
			case ResultCode.Success:
				return;
			// CalibrationError is reported as an IOException here, while the blocking
			// DeviceCalibrate maps the same code to DeviceErrorException.
			case ResultCode.CalibrationError:
				throw new IOException(GetLastErrorText());
			case ResultCode.DeviceNotOpen:
				throw new DeviceNotOpenException(GetLastErrorText());
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.InvalidOperation:
				throw new InvalidOperationException(GetLastErrorText());
			// InvalidParameter is reported against the size argument, so callers see an
			// ArgumentException naming "size" that carries the native error text.
			case ResultCode.InvalidParameter:
				throw new ArgumentException(GetLastErrorText(), "size");
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			// Memory and library failures use fixed resource messages instead of GetLastErrorText,
			// as they do in every method of this file.
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
			case ResultCode.InvalidData:
			case ResultCode.InvalidLedState:
			case ResultCode.InvalidLedType:
			case ResultCode.LibraryNotFound:
			case ResultCode.NeedWarmup:
			case ResultCode.NotLicensed:
			case ResultCode.NullParameter:
			case ResultCode.NotImplemented:
			default:
				return;
		}
	}

#pragma warning disable SYSLIB1054
	/// <summary>
	/// Runs calibration through the blocking native call with a cancel flag passed by reference,
	/// and returns the negation of that flag, so true means the run was not marked canceled.
	/// DeviceNeedsReset and the other codes in the final group return a value instead of throwing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Bool)]
	public static bool DeviceCalibrate(nint handle)
	{
		// Starts false, so if the native side never writes the flag, the method reports an
		// uncanceled run.
		bool cancel = false;
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceCalibrate(handle, ref cancel)
			: NativeMethods.i3DeviceCalibrate(handle, ref cancel);
		switch (code)
		{
			case ResultCode.CalibrationError:
				throw new DeviceErrorException(GetLastErrorText());
			case ResultCode.DeviceError:
				throw new DeviceErrorException(GetLastErrorText());
			case ResultCode.DeviceNotConnected:
				throw new DeviceNotConnectedException(GetLastErrorText());
			case ResultCode.DeviceNotOpen:
				throw new DeviceNotOpenException(GetLastErrorText());
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.InvalidOperation:
				throw new InvalidOperationException(GetLastErrorText());
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
			case ResultCode.Success:
			case ResultCode.DeviceNeedsReset:
			case ResultCode.InvalidData:
			case ResultCode.InvalidLedState:
			case ResultCode.InvalidLedType:
			case ResultCode.LibraryNotFound:
			case ResultCode.NeedWarmup:
			case ResultCode.NotLicensed:
			case ResultCode.NullParameter:
			case ResultCode.NotImplemented:
			default:
				return !cancel;
		}
	}

	/// <summary>
	/// Starts calibration through the native asynchronous entry point and passes the caller's
	/// callback and data along unchanged. Only OutOfMemory and LibraryError throw; every other
	/// start code, InvalidHandle and DeviceNotOpen included, returns normally.
	/// </summary>
	public static void DeviceCalibrate
	(
		nint handle,
		CalibrateEndCallback callback,
		nint data
	)
	{
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceCalibrateAsync(handle, callback, data)
			: NativeMethods.i3DeviceCalibrateAsync
				(handle, callback, data);

		switch (code)
		{
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}

	/// <summary>
	/// Runs a blocking frame-rate test and copies the frame count, elapsed time, rate, recommended
	/// minimum and canceled flag into a FrameRateTestResult. The duration is sent as whole seconds:
	/// Convert.ToInt32 rounds TotalSeconds half to even, so 2.5 s becomes 2, 3.5 s becomes 4, and
	/// 0.5 s or less becomes 0. A duration beyond the Int32 range throws OverflowException before
	/// the native call.
	/// </summary>
	public static FrameRateTestResult DeviceTestFrameRate
	(
		nint handle,
		FrameRateTestType testType,
		TimeSpan duration
	)
	{
		var result = new NativeFrameRateResult();
		// Stores the structure's own marshaled byte count in its Size field before the copy, so
		// the block handed to native code states its length.
		result.Size = Marshal.SizeOf(result);
		nint pointer = Marshal
			.AllocHGlobal(Marshal.SizeOf(result));

		try
		{
			// fDeleteOld is false because the block was just allocated and holds no earlier
			// marshaled data whose references would need releasing.
			Marshal.StructureToPtr(result, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceTestFrameRate
				(
					handle,
					testType,
					Convert.ToInt32(duration.TotalSeconds),
					pointer
				)
				: NativeMethods.i3DeviceTestFrameRate
				(
					handle,
					testType,
					Convert.ToInt32(duration.TotalSeconds),
					pointer
				);

			// Codes in the last group still copy the block back, including DeviceNeedsReset and
			// any unlisted value. The returned result therefore reflects whatever the native call
			// left in the block.
			switch (code)
			{
				case ResultCode.DeviceError:
					throw new DeviceErrorException(GetLastErrorText());
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException
						(GetLastErrorText());
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.InvalidOperation:
					throw new InvalidOperationException(GetLastErrorText());
				case ResultCode.InvalidParameter:
					throw new ArgumentException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.DeviceNeedsReset:
				case ResultCode.InvalidData:
				case ResultCode.InvalidLedState:
				case ResultCode.InvalidLedType:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				case ResultCode.NullParameter:
				case ResultCode.NotImplemented:
				default:
					Marshal.PtrToStructure(pointer, result);
					break;
			}
		}
		finally
		{
			// Runs on the normal path and when a case throws, so the unmanaged block is released
			// in both cases. The result is built afterwards from the managed copy.
			Marshal.FreeHGlobal(pointer);
		}

		return new FrameRateTestResult
		(
			testType,
			result.FrameCount,
			result.ElapsedTime,
			result.Rate,
			result.RecommendedMinimum,
			result.Canceled
		);
	}

	/// <summary>
	/// Starts the frame-rate test asynchronously. A null callback is rejected before any native
	/// call with an ArgumentNullException whose message is formatted from the resource text. The
	/// duration uses the same whole-second rounding as the blocking overload, and only the
	/// OutOfMemory and LibraryError start codes throw.
	/// </summary>
	public static void DeviceTestFrameRate
	(
		nint handle,
		FrameRateTestType testType,
		TimeSpan duration,
		FrameRateEndCallback callback,
		nint data
	)
	{
		if (callback == null)
		{
			throw new ArgumentNullException
			(
				"callback",
				string.Format
				(
					CultureInfo.InvariantCulture,
					Resources.StrParameterCantBeNull,
					"callback"
				)
			);
		}

		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceTestFrameRateAsync
			(
				handle,
				testType,
				Convert.ToInt32(duration.TotalSeconds),
				callback,
				data
			)
			: NativeMethods.i3DeviceTestFrameRateAsync
			(
				handle,
				testType,
				Convert.ToInt32(duration.TotalSeconds),
				callback,
				data
			);

		switch (code)
		{
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}

	/// <summary>
	/// Runs the blocking processing test, converts each Type14 timing field from seconds to a
	/// TimeSpan, and passes the four meets-minimum flags through unchanged. For example, a
	/// Type14FrameTime of 0.25 becomes a TimeSpan of 250 milliseconds.
	/// </summary>
	public static ProcessingTestResult DeviceTestProcessing(nint handle)
	{
		var result = new NativeProcessingTestResult();
		result.Size = Marshal.SizeOf(result);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(result));

		try
		{
			Marshal.StructureToPtr(result, pointer, false);

			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceTestProcessing(handle, pointer)
				: NativeMethods.i3DeviceTestProcessing(handle, pointer);

			switch (code)
			{
				case ResultCode.DeviceError:
					throw new DeviceErrorException(GetLastErrorText());
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException
						(GetLastErrorText());
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.InvalidOperation:
					throw new InvalidOperationException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.DeviceNeedsReset:
				case ResultCode.InvalidData:
				case ResultCode.InvalidLedState:
				case ResultCode.InvalidLedType:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NeedWarmup:
				case ResultCode.NullParameter:
				case ResultCode.NotImplemented:
				default:
					Marshal.PtrToStructure(pointer, result);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new ProcessingTestResult
		(
			result.Canceled,
			TimeSpan.FromSeconds(Convert.ToDouble(result.Type14FrameTime)),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble(result.Type14ProcessingTime)
			),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble(result.Type14ProcessingTimeCumulative)
			),
			TimeSpan.FromSeconds(Convert.ToDouble(result.Type14HaloTime)),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble
				(
					result.Type14HaloTimeCumulative
				)
			),
			TimeSpan.FromSeconds(Convert.ToDouble(result.Type14NfiqTime)),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble(result.Type14NfiqTimeCumulative)
			),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble(result.Type14HaloNfiqTime)
			),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble
				(
					result.Type14HaloNfiqTimeCumulative
				)
			),
			TimeSpan.FromSeconds
			(
				Convert.ToDouble
				(
					result.Type14RecommendedMinimum
				)
			),
			result.Type14MeetsMinimum,
			result.Type14MeetsMinimumHalo,
			result.Type14MeetsMinimumNfiq,
			result.Type14MeetsMinimumHaloNfiq
		);
	}

	/// <summary>
	/// Checks the callback for null, then starts the native asynchronous processing test. Like the
	/// other callback overloads, it throws only for the OutOfMemory and LibraryError start codes.
	/// </summary>
	public static void DeviceTestProcessing
	(
		nint handle,
		ProcessingTestEndCallback callback,
		nint data
	)
	{
		if (callback == null)
		{
			throw new ArgumentNullException
			(
				"callback",
				string.Format
				(
					CultureInfo.InvariantCulture,
					Resources.StrParameterCantBeNull,
					"callback"
				)
			);
		}

		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceTestProcessingAsync
			(
				handle,
				callback,
				data
			)
			: NativeMethods.i3DeviceTestProcessingAsync
			(
				handle,
				callback,
				data
			);

		switch (code)
		{
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}

	/// <summary>
	/// Asks the device to cancel its current operation. InvalidHandle, NotInitialized, OutOfMemory
	/// and LibraryError throw, and any other code returns normally.
	/// </summary>
	public static void DeviceCancelOperation(nint handle)
	{
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceCancelOperation(handle)
			: NativeMethods.i3DeviceCancelOperation(handle);

		switch (code)
		{
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}

	/// <summary>
	/// Closes the device handle. Besides the errors shared with cancellation, an InvalidOperation
	/// code throws InvalidOperationException with the native text, and any other code returns
	/// normally.
	/// </summary>
	public static void DeviceClose(nint handle)
	{
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceClose(handle)
			: NativeMethods.i3DeviceClose(handle);

		switch (code)
		{
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.InvalidOperation:
				throw new InvalidOperationException(GetLastErrorText());
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}

	/// <summary>
	/// Reads the capabilities block and keeps only the certification flag and the flats, rolls and
	/// slaps licensing flags. A NotLicensed code does not throw here, and the flags are read from
	/// the block in that case too.
	/// </summary>
	public static DeviceCapabilities DeviceGetCapabilities(nint handle)
	{
		var capabilities = new NativeCapabilities();
		capabilities.Size = Marshal.SizeOf(capabilities);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(capabilities));

		try
		{
			Marshal.StructureToPtr(capabilities, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetCapabilities(handle, pointer)
				: NativeMethods.i3DeviceGetCapabilities(handle, pointer);

			switch (code)
			{
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.NotImplemented:
				default:
					Marshal.PtrToStructure(pointer, capabilities);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new DeviceCapabilities
		(
			capabilities.Certified,
			capabilities.FlatsLicensed,
			capabilities.RollsLicensed,
			capabilities.SlapsLicensed
		);
	}

	/// <summary>
	/// Reads the file names and versions of the camera driver, camera API and live-scan API into a
	/// DeviceFileInformation. Only InvalidHandle, NotInitialized, OutOfMemory and LibraryError
	/// throw; any other code, DeviceNotOpen included, still copies the block back.
	/// </summary>
	public static DeviceFileInformation DeviceGetFileInformation
		(nint handle)
	{
		var info = new NativeFileInformation();
		info.Size = Marshal.SizeOf(info);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(info));

		try
		{
			Marshal.StructureToPtr(info, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetFileInformation
				(
					handle,
					pointer
				)
				: NativeMethods.i3DeviceGetFileInformation(handle, pointer);

			switch (code)
			{
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.NeedWarmup:
				case ResultCode.NotLicensed:
				default:
					Marshal.PtrToStructure(pointer, info);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new DeviceFileInformation
		(
			info.CameraDriverFile,
			info.CameraDriverVersion,
			info.CameraApiFile,
			info.CameraApiVersion,
			info.LiveScanApiFile,
			info.LiveScanApiVersion
		);
	}

	/// <summary>
	/// Collects firmware versions through a callback while the native call runs, then fills the
	/// remaining fields from the extended information block. The result object is created first so
	/// the lambda can add each reported version to it. The user-data pointer is IntPtr.Zero, and
	/// the lambda ignores its callbackData argument.
	/// </summary>
	public static DeviceFirmwareInformation DeviceGetFirmwareInformation
		(nint handle)
	{
		var result = new DeviceFirmwareInformation();
		var callback = new FirmwareVersionInformationCallback
		(
			(args, callbackData) =>
			{
				// Each callback argument points at one version record. It is copied into a fresh
				// managed structure before the FirmwareVersion is built, so the FirmwareVersion
				// holds copied values rather than the args pointer.
				var versionInfo = new NativeFirmwareVersionInformation();
				Marshal.PtrToStructure(args, versionInfo);

				var version = new FirmwareVersion
				(
					versionInfo.Handle,
					versionInfo.Version,
					versionInfo.VersionNumber,
					versionInfo.IsInstalled,
					versionInfo.IsMostRecent
				);

				result.AddFirmwareVersion(version);
			}
		);

		var info = new NativeFirmwareInformationEx();
		info.Size = Marshal.SizeOf(info);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(info));

		try
		{
			Marshal.StructureToPtr(info, pointer, false);
			// The delegate is passed as a call argument and stays reachable while this call runs.
			// Any versions reported during the call are added to result before the code below
			// reads the block.
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetFirmwareInformationEx
				(
					handle,
					pointer,
					callback,
					IntPtr.Zero
				)
				: NativeMethods.i3DeviceGetFirmwareInformationEx
				(
					handle,
					pointer,
					callback,
					IntPtr.Zero
				);

			switch (code)
			{
				case ResultCode.DeviceError:
					throw new DeviceErrorException(GetLastErrorText());
				case ResultCode.DeviceNotConnected:
					throw new DeviceNotConnectedException
						(GetLastErrorText());
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				default:
					Marshal.PtrToStructure(pointer, info);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		// These fields come from the managed copy made before the block was freed, so they are
		// read after finally without touching unmanaged memory.
		result.CameraType = info.CameraVersionName;
		result.DataStoreVersion = info.DataStoreVersion;
		result.ReconnectionRequiredToUpdateFirmware =
			info.ReconnectionRequiredToUpdateFirmware;
		return result;
	}

	/// <summary>
	/// Reads the width, height, resolution and standard type for one print type. An
	/// InvalidParameter code becomes an ArgumentException for printType; its message names the
	/// print type and its inner LiveScanException holds the native error text.
	/// </summary>
	public static ImageInformation DeviceGetImageInformation
	(
		nint handle,
		PrintType printType
	)
	{
		var info = new NativeImageInformation();
		info.Size = Marshal.SizeOf(info);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(info));

		try
		{
			Marshal.StructureToPtr(info, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetImageInformation
				(
					handle,
					printType,
					pointer
				)
				: NativeMethods.i3DeviceGetImageInformation
				(
					handle,
					printType,
					pointer
				);

			switch (code)
			{
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.InvalidParameter:
					throw new ArgumentException
					(
						string.Format
						(
							CultureInfo.InvariantCulture,
							Resources.StrInvalidPrintType,
							printType.ToString()
						),
						"printType",
						new LiveScanException(GetLastErrorText())
					);
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.Success:
				default:
					Marshal.PtrToStructure(pointer, info);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new ImageInformation
		(
			info.Handle,
			new Size(info.Width, info.Height),
			info.Resolution,
			info.StandardType
		);
	}

	/// <summary>
	/// Returns the largest image size the device reports, built from the Width and Height of the
	/// filled NativeSize. DeviceGetMinimumImageSize below follows the same steps through its own
	/// native entry point.
	/// </summary>
	public static Size DeviceGetMaximumImageSize(nint handle)
	{
		var size = new NativeSize();
		size.Size = Marshal.SizeOf(size);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(size));

		try
		{
			Marshal.StructureToPtr(size, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetMaximumImageSize
				(
					handle,
					pointer
				)
				: NativeMethods.i3DeviceGetMaximumImageSize
				(
					handle,
					pointer
				);

			switch (code)
			{
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.NotImplemented:
				default:
					Marshal.PtrToStructure(pointer, size);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new Size(size.Width, size.Height);
	}

	public static Size DeviceGetMinimumImageSize(nint handle)
	{
		var size = new NativeSize();
		size.Size = Marshal.SizeOf(size);
		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(size));

		try
		{
			Marshal.StructureToPtr(size, pointer, false);
			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetMinimumImageSize
				(
					handle,
					pointer
				)
				: NativeMethods.i3DeviceGetMinimumImageSize
				(
					handle,
					pointer
				);

			switch (code)
			{
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.NotImplemented:
				default:
					Marshal.PtrToStructure(pointer, size);
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}

		return new Size(size.Width, size.Height);
	}

	/// <summary>
	/// Passes status by reference, starting at Unknown. Success, DeviceNeedsReset and unlisted
	/// codes return whatever the variable holds after the call, which stays Unknown if the native
	/// side does not write it.
	/// </summary>
	public static DeviceStatus DeviceGetStatus(nint handle)
	{
		DeviceStatus status = DeviceStatus.Unknown;
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceGetStatus(handle, ref status)
			: NativeMethods.i3DeviceGetStatus(handle, ref status);

		switch (code)
		{
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
			case ResultCode.Success:
			case ResultCode.DeviceNeedsReset:
			case ResultCode.LibraryNotFound:
			case ResultCode.NotLicensed:
			case ResultCode.NeedWarmup:
			case ResultCode.NotImplemented:
			default:
				return status;
		}
	}

	/// <summary>
	/// Reads the light-on-hour and usage-count arrays from a native usage block. Both array fields
	/// start null before the structure is copied into the block. The out arrays are assigned only
	/// in the final case, and every other case throws, so the method never returns without
	/// assigning them.
	/// </summary>
	public static void DeviceGetUsageData
	(
		nint handle,
		out int[] lightOnHour,
		out int[] usageData
	)
	{
		var data = new NativeDeviceUsageData
		{
			LightOnHour = null,
			UsageCount = null
		};

		nint pointer = Marshal.AllocHGlobal(Marshal.SizeOf(data));

		try
		{
			Marshal.StructureToPtr(data, pointer, false);

			ResultCode code = is64Bit
				? NativeMethods64.i3DeviceGetUsageData(handle, pointer)
				: NativeMethods.i3DeviceGetUsageData(handle, pointer);

			switch (code)
			{
				case ResultCode.DeviceNotOpen:
					throw new DeviceNotOpenException(GetLastErrorText());
				case ResultCode.InvalidHandle:
					throw new InvalidDeviceException(GetLastErrorText());
				case ResultCode.NotInitialized:
					throw new NotInitializedException(GetLastErrorText());
				case ResultCode.OutOfMemory:
					throw new OutOfMemoryException
						(Resources.StrInsufficientMemory);
				case ResultCode.LibraryError:
					throw new LibraryErrorException
						(Resources.StrLibraryError);
				case ResultCode.Success:
				case ResultCode.LibraryNotFound:
				case ResultCode.NotLicensed:
				case ResultCode.NullParameter:
				case ResultCode.NeedWarmup:
				case ResultCode.NotImplemented:
				default:
					// The arrays are taken from the managed copy filled by PtrToStructure, so they
					// stay usable after the unmanaged block is freed in finally.
					Marshal.PtrToStructure(pointer, data);
					lightOnHour = data.LightOnHour;
					usageData = data.UsageCount;
					break;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(pointer);
		}
	}

	/// <summary>
	/// Clears the usage categories given in dataTypes and passes the value to native code as is.
	/// DeviceNotOpen, InvalidHandle, NotInitialized, OutOfMemory and LibraryError throw, and any
	/// other code returns normally.
	/// </summary>
	public static void DeviceClearUsageData
	(
		nint handle,
		UsageCategory dataTypes
	)
	{
		ResultCode code = is64Bit
			? NativeMethods64.i3DeviceClearUsageData(handle, dataTypes)
			: NativeMethods.i3DeviceClearUsageData(handle, dataTypes);

		switch (code)
		{
			case ResultCode.DeviceNotOpen:
				throw new DeviceNotOpenException(GetLastErrorText());
			case ResultCode.InvalidHandle:
				throw new InvalidDeviceException(GetLastErrorText());
			case ResultCode.NotInitialized:
				throw new NotInitializedException(GetLastErrorText());
			case ResultCode.OutOfMemory:
				throw new OutOfMemoryException
					(Resources.StrInsufficientMemory);
			case ResultCode.LibraryError:
				throw new LibraryErrorException(Resources.StrLibraryError);
		}
	}
#pragma warning restore SYSLIB1054
}
