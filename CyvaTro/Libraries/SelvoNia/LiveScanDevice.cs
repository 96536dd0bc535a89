using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.SelvoNia {
	
	/// <summary>Represents an external IdentiFI device.</summary>
	public sealed class LiveScanDevice : IDisposable {
		/// <summary>
		/// Filled by EnumerateSizesHandler during GetAvailableSizes, and also that method's lock
		/// object. It is empty between calls.
		/// </summary>
		private readonly List<ImageInformation> availableSizes = new List<ImageInformation>();
		private DeviceHistory deviceHistory;
		/// <summary>
		/// Serializes RegisterCallbacks and UnregisterCallbacks, so the add and remove sequences
		/// never interleave and registeredCallbacks stays consistent.
		/// </summary>
		private readonly object registerCallbacksLock = new object();
		/// <summary>
		/// True from the start of registration until every removal has succeeded.
		/// </summary>
		private bool registeredCallbacks;
		
		/// <summary>
		/// The library keeps function pointers to these delegates. Holding them in fields stops the
		/// garbage collector from collecting them while native code may still call them.
		/// </summary>
		private readonly AcquireEndCallback acquireEndCallback;
		private readonly CalibrateEndCallback calibrateEndCallback;
		private readonly FrameRateEndCallback frameRateTestEndCallback;
		private readonly OpenEndCallback openEndCallback;
		private readonly ProcessingTestEndCallback processingTestEndCallback;

		/// <summary>
		/// The same delegate instance must be passed to both the Add and the Remove call, so each
		/// is created once and kept for the device's life.
		/// </summary>
		private readonly ButtonDownEventCallback callbackButtonDown;
		private readonly ButtonUpEventCallback callbackButtonUp;
		private readonly DeviceEventCallback callbackCaptureBegin;
		private readonly CaptureEndEventCallback callbackCaptureEnd;
		private readonly ClearPlatenEventCallback callbackClearPlaten;
		private readonly DeviceInformationChangeEventCallback callbackDeviceInformationChange;
		private readonly FrameAvailableEventCallback callbackFrameAvailable;
		private readonly DeviceEventCallback callbackReconnected;
		private readonly ReconnectionFailedEventCallback callbackReconnectionFailed;
		private readonly DeviceEventCallback callbackRollBegin;
		private readonly RollRestartEventCallback callbackRollRestart;
		private readonly StatusChangeEventCallback callbackStatusChange;
		private readonly DeviceEventCallback callbackTrigger;
		private readonly WarmedUpStateChangeEventCallback callbackWarmedUpStateChange;

		/// <summary>
		/// Kept in a field for the same reason: it is handed to native code in
		/// ApplicationSavesCalibrationData.
		/// </summary>
		private readonly SaveCalibrationDataCallback saveCalibrationCallback;
		
		
		/// <summary>Occurs when the <c>AcquireAsync</c> method finishes execution.</summary>
		/// <remarks>
		/// This event may be raised both on the same thread from which the <c>AcquireAsync</c> method was called or on a separate thread (depending on
		/// how quickly the finished execution is detected) and is never raised synchronously within the call to <c>AcqureAsync</c>.
		/// </remarks>
		public event EventHandler<AsyncAcquireCompleteEventArgs> AsyncAcquireComplete;
		/// <summary>Occurs when the <c>CalibrateAsync</c> method finishes execution.</summary>
		/// <remarks>
		/// This event may be raised both on the same thread from which the <c>CalibrateAsync</c> method was called or on a separate thread (depending on
		/// how quickly the finished execution is detected) and is never raised synchronously within the call to <c>CalibrateAsync</c>.
		/// </remarks>
		public event EventHandler<AsyncCalibrateCompleteEventArgs> AsyncCalibrateComplete;
		/// <summary>Occurs when the <c>TestFrameRateAsync</c> method finishes execution.</summary>
		/// <remarks>
		/// This event may be raised both on the same thread from which the <c>TestFrameRateAsync</c> method was called or on a separate thread (depending on
		/// how quickly the finished execution is detected) and is never raised synchronously within the call to <c>TestFrameRateAsync</c>.
		/// </remarks>
		public event EventHandler<AsyncFrameRateTestCompleteEventArgs> AsyncFrameRateTestComplete;
		/// <summary>Occurs when the <c>OpenAsync</c> method finishes execution.</summary>
		/// <remarks>
		/// This event may be raised both on the same thread from which the <c>OpenAsync</c> method was called or on a separate thread (depending on
		/// how quickly the finished execution is detected) and is never raised synchronously within the call to <c>OpenAsync</c>.
		/// </remarks>
		public event EventHandler<AsyncOpenCompleteEventArgs> AsyncOpenComplete;
		/// <summary>Occurs when the <c>TestProcessingAsync</c> method finishes execution.</summary>
		/// <remarks>
		/// This event may be raised both on the same thread from which the <c>TestProcessingAsync</c> method was called or on a separate thread (depending on
		/// how quickly the finished execution is detected) and is never raised synchronously within the call to <c>TestProcessingAsync</c>.
		/// </remarks>
		public event EventHandler<AsyncProcessingTestCompleteEventArgs> AsyncProcessingTestComplete;
		/// <summary>Occurs when a device button is pressed.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<ButtonDownEventArgs> ButtonDown;
		/// <summary>Occurs when a device button is released.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<ButtonUpEventArgs> ButtonUp;
		/// <summary>Occurs when fingerprint capturing begins.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<EventArgs> CaptureBegin;
		/// <summary>Occurs when fingerprint capturing ends.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<CaptureEndEventArgs> CaptureEnd;
		/// <summary>Occurs when <c>CanClearPlaten</c> is <c>true</c> and the user must clear ten-print print(s) from the platen.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on the same background thread owned by the library as the
		/// <c>CaptureBegin</c>, <c>FrameAvailable</c>, and <c>CaptureEnd</c> events. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<ClearPlatenEventArgs> ClearPlaten;
		/// <summary>Occurs when a frame is available.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<FrameAvailableEventArgs> FrameAvailable;
		/// <summary>Occurs when a device is replugged into the system and it has a different identification than when it was last identified.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<EventArgs> IdentificationChange;
		/// <summary>Occurs when a device is reconnected into the system and it has the same identification as when it was last identified.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<EventArgs> Reconnected;
		/// <summary>Occurs when the library is unable to reconnect to the device after it has been unplugged.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<ReconnectionFailedEventArgs> ReconnectionFailed;
		/// <summary>Occurs when rolling capture of a four-finger slap, single finger right side or other similar fingerprint begins.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<EventArgs> RollBegin;
		/// <summary>Occurs when rolling capture of a four-finger slap, single finger right side or other similar fingerprint begins again due to slippage.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on the same background thread owned by the library as the
		/// <c>RollBegin</c>, <c>FrameAvailable</c>, and <c>CaptureEnd</c> events. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<RollRestartEventArgs> RollRestart;
		/// <summary>Occurs when a calibration data file needs to be saved.</summary>
		/// <remarks>
		/// This event may be raised on the same thread from which the <c>CalibrateAsync</c> method was called or on a different thread,
		/// depending upon if the application is working with the device synchronously or asynchronously.
		/// </remarks>
		public event EventHandler<SaveCalibrationDataEventArgs> SaveCalibrationData;
		/// <summary>Occurs when the status of the device changes.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<StatusChangeEventArgs> StatusChange;
		/// <summary>Occurs when the trigger start or stop component of a switch transitions from released to depressed.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<EventArgs> Trigger;
		/// <summary>Occurs when the device's warmed-up state changes.</summary>
		/// <remarks>
		/// This event is not raised on the main thread but rather on a background thread owned by the library. You should not attempt
		/// to manipulate control properties directly in this event; you can manipulate control properties
		/// from within this event by using the control's <c>Invoke</c> or <c>BeginInvoke</c> methods, which will
		/// marshal the request to perform the action to the main thread.
		/// </remarks>
		public event EventHandler<WarmedUpStateChangeEventArgs> WarmedUpStateChange;
		
		/// <summary>
		/// Internal because a device is built only from an existing native handle. Options wraps
		/// the same handle.
		/// </summary>
		internal LiveScanDevice(DeviceIdentification deviceIdentification, IntPtr handle) {
			Identification = deviceIdentification;
			Options = new DeviceOptions(handle);
			Handle = handle;
			// Each delegate is created once here, so every later Add or Remove call sees the same
			// instance.
			acquireEndCallback = AsyncAcquireCompleteHandler;
			calibrateEndCallback = AsyncCalibrateCompleteHandler;
			frameRateTestEndCallback = AsyncFrameRateTestCompleteHandler;
			openEndCallback = AsyncOpenCompleteHandler;
			processingTestEndCallback = AsyncProcessingTestCompleteHandler;

			callbackButtonDown = DeviceButtonDown;
			callbackButtonUp = DeviceButtonUp;
			callbackCaptureBegin = DeviceCaptureBegin;
			callbackCaptureEnd = DeviceCaptureEnd;
			callbackClearPlaten = DeviceClearPlaten;
			callbackDeviceInformationChange = DeviceInformationChange;
			callbackFrameAvailable = DeviceFrameAvailable;
			callbackReconnected = DeviceReconnected;
			callbackReconnectionFailed = DeviceReconnectionFailed;
			callbackRollBegin = DeviceRollBegin;
			callbackRollRestart = DeviceRollRestart;
			callbackStatusChange = DeviceStatusChange;
			callbackTrigger = DeviceTrigger;
			callbackWarmedUpStateChange = DeviceWarmedUpStateChange;

			saveCalibrationCallback = DeviceSaveCalibrationData;
			
			try {
				// Status and identification handlers are registered at construction, outside
				// RegisterCallbacks, so Status and Identification track the device even before
				// Open. Only Dispose removes them.
				LiveScanExternals.AddEventHandlerStatusChange(handle, callbackStatusChange, IntPtr.Zero);
				LiveScanExternals.AddEventHandlerDeviceInformationChange(handle, callbackDeviceInformationChange, IntPtr.Zero);
			} catch (OutOfMemoryException) {
				// This should never happen.
			} catch (LibraryErrorException) {
				// This should never happen.
			}
		}
		
		/// <summary><see cref="LiveScanDevice"/> destructor.</summary>
		~LiveScanDevice() {
			// With disposing false nothing is released; only an explicit Dispose closes the device
			// and removes its handlers.
			Dispose(false);
		}
		
		/// <summary>Disposes of the <see cref="LiveScanDevice"/>, freeing the unmanaged resources that it's holding.</summary>
		public void Dispose() {
			Dispose(true);
			// Called after cleanup, so the finalizer does not run a second pass.
			GC.SuppressFinalize(this);
		}
		
		private void Dispose(bool disposing) {
			if (disposing) {
				// Close runs first, which also removes the capture callbacks. The two handlers
				// added in the constructor are removed after it.
				Close();
				try {
					LiveScanExternals.RemoveEventHandlerStatusChange(Handle, callbackStatusChange);
					LiveScanExternals.RemoveEventHandlerDeviceInformationChange(Handle, callbackDeviceInformationChange);
				} catch (InvalidDeviceException) {
					// This exception is expected when a call is made to get device magic strip data for a device that has previously been unplugged.
				} catch (NotInitializedException) {
					// This exception would happen if an attempt was made to close the device before initialization.
				}
			}
		}
		
		#region Async Callbacks
		/// <summary>
		/// Completion of AcquireAsync. A canceled result skips the code mapping, and codes with no
		/// exception leave error null; both end in the non-error event carrying the Canceled flag.
		/// </summary>
		private void AsyncAcquireCompleteHandler(IntPtr result, IntPtr data) {
			NativeAcquireResult nativeResult = new NativeAcquireResult();
			Marshal.PtrToStructure(result, nativeResult);
			Exception error = null;
			if (!nativeResult.Canceled) {
				switch (nativeResult.Result) {
					case ResultCode.DeviceNeedsReset:
					case ResultCode.InvalidData:
					case ResultCode.InvalidLedState:
					case ResultCode.InvalidLedType:
					case ResultCode.LibraryNotFound:
					case ResultCode.NullParameter:
						// These indicate a bug in the library and should never happen.
						break;
					case ResultCode.CalibrationError: // Returned if capturing a light soros fingerprint without calibrating first.
						error = new DeviceNeedsCalibrationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceError: // Returned if there's a device error capturing the image.
						error = new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotConnected:
						error = new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotOpen:
						error = new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidHandle: // If device already disposed when invoking the method.
						// Invalid handle and not-initialized both surface as
						// ObjectDisposedException, the same mapping the synchronous methods use.
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.InvalidOperation: // Device already captured.
						error = new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidParameter: // Device doesn't support this print type.
						// The parameter name matches AcquireAsync's printType argument.
						error = new ArgumentException(Properties.Resources.StrInvalidPrintTypeAsync, "printType", new LiveScanException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.NeedWarmup:
						error = new DeviceNeedsWarmupException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.NotInitialized:
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new NotInitializedException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.NotLicensed:
						error = new LicenseException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.OutOfMemory:
						error = new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
						break;
					case ResultCode.LibraryError:
						error = new LibraryErrorException(Properties.Resources.StrLibraryError);
						break;
				}
			}	
			
			// Exactly one completion event is raised per callback, carrying either the error or
			// the Canceled flag.
			if (error != null) {
				OnAsyncAcquireComplete(new AsyncAcquireCompleteEventArgs(error));
			} else {
				OnAsyncAcquireComplete(new AsyncAcquireCompleteEventArgs(nativeResult.Canceled));
			}
		}
		
		/// <summary>
		/// Completion of CalibrateAsync. Here CalibrationError becomes DeviceErrorException,
		/// whereas the acquire handler turns it into DeviceNeedsCalibrationException.
		/// </summary>
		private void AsyncCalibrateCompleteHandler(IntPtr result, IntPtr data) {
			NativeCalibrateResult nativeResult = new NativeCalibrateResult();
			Marshal.PtrToStructure(result, nativeResult);
			Exception error = null;
			if (!nativeResult.Canceled) {
				switch (nativeResult.Result) {
					case ResultCode.DeviceNeedsReset:
					case ResultCode.InvalidData:
					case ResultCode.InvalidLedState:
					case ResultCode.InvalidLedType:
					case ResultCode.InvalidParameter:
					case ResultCode.LibraryNotFound:
						// These indicate a bug in the library and should never happen.
						break;
					case ResultCode.CalibrationError: // Returned if there's a device error.
					case ResultCode.DeviceError: // Returned if there's a device error.
						error = new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotConnected:
						error = new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotOpen:
						error = new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidHandle: // If device already disposed when invoking the method.
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.InvalidOperation:
						error = new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.NotInitialized:
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new NotInitializedException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.OutOfMemory:
						error = new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
						break;
					case ResultCode.LibraryError:
						error = new LibraryErrorException(Properties.Resources.StrLibraryError);
						break;
				}
			}	
			
			if (error != null) {
				OnAsyncCalibrateComplete(new AsyncCalibrateCompleteEventArgs(error));
			} else {
				OnAsyncCalibrateComplete(new AsyncCalibrateCompleteEventArgs(nativeResult.Canceled));
			}
		}
		
		/// <summary>
		/// Completion of TestFrameRateAsync. TestType is passed on both paths, so handlers know
		/// which test finished or failed.
		/// </summary>
		private void AsyncFrameRateTestCompleteHandler(IntPtr result, IntPtr data) {
			NativeFrameRateResult nativeResult = new NativeFrameRateResult();
			Marshal.PtrToStructure(result, nativeResult);
			Exception error = null;
			if (!nativeResult.Canceled) {
				switch (nativeResult.Result) {
					case ResultCode.DeviceNeedsReset:
					case ResultCode.InvalidData:
					case ResultCode.InvalidLedState:
					case ResultCode.InvalidLedType:
					case ResultCode.LibraryNotFound:
					case ResultCode.NotLicensed:
					case ResultCode.NullParameter:
					case ResultCode.NeedWarmup:
						// These indicate a bug in the library and should never happen.
						break;
					case ResultCode.DeviceError: // Returned if there's a device error.
						error = new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotConnected:
						error = new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotOpen:
						error = new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidHandle: // If device already disposed when invoking the method.
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.InvalidOperation:
						error = new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidParameter:
						error = new ArgumentException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.NotInitialized:
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new NotInitializedException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.OutOfMemory:
						error = new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
						break;
					case ResultCode.LibraryError:
						error = new LibraryErrorException(Properties.Resources.StrLibraryError);
						break;
				}
			}	
			
			if (error != null) {
				OnAsyncFrameRateTestComplete(new AsyncFrameRateTestCompleteEventArgs(nativeResult.TestType, error));
			} else {
				// The measured values are reported only when no error was mapped, including for a
				// canceled test.
				OnAsyncFrameRateTestComplete(new AsyncFrameRateTestCompleteEventArgs(nativeResult.TestType, nativeResult.FrameCount, nativeResult.ElapsedTime, nativeResult.Rate, nativeResult.RecommendedMinimum, nativeResult.Canceled));
			}
		}
		
		/// <summary>
		/// Completion of TestProcessingAsync. Errors are mapped the same way as in the other async
		/// handlers.
		/// </summary>
		private void AsyncProcessingTestCompleteHandler(IntPtr result, IntPtr data) {
			NativeProcessingTestResult nativeResult = new NativeProcessingTestResult();
			Marshal.PtrToStructure(result, nativeResult);
			Exception error = null;
			if (!nativeResult.Canceled) {
				switch (nativeResult.Result) {
					case ResultCode.DeviceNeedsReset:
					case ResultCode.InvalidData:
					case ResultCode.InvalidLedState:
					case ResultCode.InvalidLedType:
					case ResultCode.NotLicensed:
					case ResultCode.NullParameter:
					case ResultCode.NeedWarmup:
						// These indicate a bug in the library and should never happen.
						break;
					case ResultCode.DeviceError: // Returned if there's a device error capturing the image.
						error = new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotConnected:
						error = new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.DeviceNotOpen:
						error = new DeviceNotOpenException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.InvalidHandle: // If device already disposed when invoking the method.
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.InvalidOperation:
						error = new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.NotInitialized:
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new NotInitializedException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.OutOfMemory:
						error = new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
						break;
					case ResultCode.LibraryError:
						error = new LibraryErrorException(Properties.Resources.StrLibraryError);
						break;
				}
			}	
			
			if (error != null) {
				OnAsyncProcessingTestComplete(new AsyncProcessingTestCompleteEventArgs(error));
			} else {
				// Each native time is converted to double and read as seconds. For example, 0.25
				// becomes a 250 ms TimeSpan.
				ProcessingTestResult pResult = new ProcessingTestResult(nativeResult.Canceled, TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14FrameTime)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14ProcessingTime)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14ProcessingTimeCumulative)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14HaloTime)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14HaloTimeCumulative)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14NfiqTime)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14NfiqTimeCumulative)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14HaloNfiqTime)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14HaloNfiqTimeCumulative)), TimeSpan.FromSeconds(Convert.ToDouble(nativeResult.Type14RecommendedMinimum)), nativeResult.Type14MeetsMinimum, nativeResult.Type14MeetsMinimumHalo, nativeResult.Type14MeetsMinimumNfiq, nativeResult.Type14MeetsMinimumHaloNfiq);
				OnAsyncProcessingTestComplete(new AsyncProcessingTestCompleteEventArgs(pResult));
			}
		}

		/// <summary>
		/// Completion of OpenAsync. Unlike the other handlers, it also records OpenException and
		/// registers the capture callbacks.
		/// </summary>
		private void AsyncOpenCompleteHandler(IntPtr result, IntPtr data) {
			NativeDeviceOpenResult nativeResult = new NativeDeviceOpenResult();
			Marshal.PtrToStructure(result, nativeResult);
			Exception error = null;
			if (!nativeResult.Canceled) {
				// Cleared only for an uncanceled completion, so a canceled open keeps whatever an
				// earlier open stored.
				OpenException = null;
				switch (nativeResult.Result) {
					case ResultCode.DeviceNotOpen:
					case ResultCode.InvalidData:
					case ResultCode.InvalidLedState:
					case ResultCode.InvalidLedType:
					case ResultCode.NotLicensed:
					case ResultCode.NullParameter:
					case ResultCode.NeedWarmup:
					case ResultCode.Sse2NotSupported:
						// These indicate a bug in the library and should never happen.
						break;
					// DeviceError, DeviceInUse, DeviceNeedsReset, PlatformNotSupported and
					// UsbDeviceNotHighSpeed are kept in OpenException, the same types Open
					// records. Other failures reach only the event.
					case ResultCode.DeviceError:
						OpenException = new DeviceErrorException(LiveScanExternals.GetLastErrorText(false));
						error = OpenException;
						break;
					case ResultCode.DeviceInUse:
						OpenException = new DeviceInUseException(LiveScanExternals.GetLastErrorText(false));
						error = OpenException;
						break;
					case ResultCode.DeviceNeedsReset:
						OpenException = new DeviceNeedsResetException(LiveScanExternals.GetLastErrorText(false));
						error = OpenException;
						break;
					case ResultCode.DeviceNotConnected:
						error = new DeviceNotConnectedException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.PlatformNotSupported:
						OpenException = new PlatformNotSupportedByDeviceException(LiveScanExternals.GetLastErrorText(false));
						error = OpenException;
						break;
					case ResultCode.InvalidHandle: // If device already disposed when invoking the method.
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new InvalidDeviceException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.InvalidOperation:
						error = new InvalidOperationException(LiveScanExternals.GetLastErrorText(false));
						break;
					case ResultCode.NotInitialized:
						error = new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, new NotInitializedException(LiveScanExternals.GetLastErrorText(false)));
						break;
					case ResultCode.OutOfMemory:
						error = new OutOfMemoryException(Properties.Resources.StrInsufficientMemory);
						break;
					case ResultCode.LibraryError:
						error = new LibraryErrorException(Properties.Resources.StrLibraryError);
						break;
					case ResultCode.UsbDeviceNotHighSpeed:
						OpenException = new UsbNotHighSpeedException(LiveScanExternals.GetLastErrorText(false));
						error = OpenException;
						break;
				}
			}
			
			if (error != null) {
				OnAsyncOpenComplete(new AsyncOpenCompleteEventArgs(error));
			} else {
				bool callbackError = false;
				if (!nativeResult.Canceled) {
					// Callbacks are registered only after an uncanceled success, as Open does.
					// Only memory and library errors escape registration; unplugged or
					// uninitialized devices are rolled back inside it.
					try {
						RegisterCallbacks();
					} catch (OutOfMemoryException ex) {
						callbackError = true;
						OnAsyncOpenComplete(new AsyncOpenCompleteEventArgs(ex));
					} catch (LibraryErrorException ex) {
						callbackError = true;
						OnAsyncOpenComplete(new AsyncOpenCompleteEventArgs(ex));
					}
				}
				// Skipped after a registration failure, so each completion raises exactly one
				// AsyncOpenComplete.
				if (!callbackError) OnAsyncOpenComplete(new AsyncOpenCompleteEventArgs(nativeResult.Canceled));
			}
		}

		internal static SegmentationResult CreateSegmentationResult(NativeSegmentationData nativeData) {
			SegmentationResult result;
			// Returns null when the library did no segmentation; otherwise it returns a result
			// whose lists may be empty.
			if (nativeData.SegmentationPerformed) {
				List<SegmentedPrint> detectedPrints = new List<SegmentedPrint>(nativeData.DetectedPrintCount);
				if (nativeData.DetectedPrintCount > 0) {
					IntPtr printPtr = nativeData.DetectedPrints;
					for (int i = 0; i < nativeData.DetectedPrintCount; i++) {
						NativeSegmentedPrint nativePrint = new NativeSegmentedPrint();
						Marshal.PtrToStructure(printPtr, nativePrint);
						List<Point> regionPoints = new List<Point>(nativePrint.RegionCount);
						if (nativePrint.RegionCount > 0) {
							int[] pointsX = new int[nativePrint.RegionCount];
							int[] pointsY = new int[nativePrint.RegionCount];
							Marshal.Copy(nativePrint.RegionX, pointsX, 0, pointsX.Length);
							Marshal.Copy(nativePrint.RegionY, pointsY, 0, pointsY.Length);
							for (int j = 0; j < pointsX.Length; j++) {
								regionPoints.Add(new Point(pointsX[j], pointsY[j]));
							}
						}
						detectedPrints.Add(new SegmentedPrint(nativePrint.PrintBitmapHandle, new Rectangle(nativePrint.Left, nativePrint.Top, nativePrint.Width, nativePrint.Height), nativePrint.FingerType, nativePrint.ImageQuality, regionPoints));
						// Steps by the record size the library reports. A 32-bit process uses
						// ToInt32 and a 64-bit one uses ToInt64, so no address overflows the
						// conversion.
						if (IntPtr.Size == 4) {
							printPtr = new IntPtr(printPtr.ToInt32() + nativeData.DetectedPrintSize);
						} else {
							printPtr = new IntPtr(printPtr.ToInt64() + nativeData.DetectedPrintSize);
						}
					}
				}
				List<DetectedEdge> detectedEdges = new List<DetectedEdge>();
				if (nativeData.DetectedEdgeCount > 0) {
					IntPtr edgePtr = nativeData.DetectedEdges;
					for (int i = 0; i < nativeData.DetectedEdgeCount; i++) {
						NativeDetectedEdge nativeEdge = new NativeDetectedEdge();
						Marshal.PtrToStructure(edgePtr, nativeEdge);
						detectedEdges.Add(new DetectedEdge(nativeEdge.FrameEdge, nativeEdge.BottomOrRightMost, nativeEdge.TopOrLeftMost));
						if (IntPtr.Size == 4) {
							edgePtr = new IntPtr(edgePtr.ToInt32() + nativeData.DetectedEdgeSize);
						} else {
							edgePtr = new IntPtr(edgePtr.ToInt64() + nativeData.DetectedEdgeSize);
						}
					}
				}
				result = new SegmentationResult(nativeData.DetectedHand, detectedEdges, detectedPrints, nativeData.DetectedOrientation, nativeData.QualityCalculated);
			} else {
				result = null;
			}
			return result;
		}

		/// <summary>Registers all non-asynchronous callbacks with the library.</summary>
		/// <remarks>
		/// This method should mostly never need to be invoked directly. It is automatically invoked when a <see cref="LiveScanDevice"/> is
		/// returned from the <see cref="LiveScanDeviceCollection"/> or <see cref="LiveScanLibrary.WaitForDevice" /> methods, or when the
		/// <see cref="LiveScanDevice.Open"/> method is successfully invoked.
		/// </remarks>
		public void RegisterCallbacks() {
			// From IdW.Net documentation:
			//  Only one thread can register and unregister an event at any one time.
			//  EG: Two events can't register or unregister at the same time. This is internally locked in this function.
			lock (registerCallbacksLock) {
				// Repeated calls do nothing while callbacks are registered.
				if (!registeredCallbacks) {
					try {
						// Set before the adds so that UnregisterCallbacks in the catch clauses
						// sees true and removes whatever was already added.
						registeredCallbacks = true;
						LiveScanExternals.AddEventHandlerButtonDown(Handle, callbackButtonDown, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerButtonUp(Handle, callbackButtonUp, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerCaptureBegin(Handle, callbackCaptureBegin, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerCaptureEnd(Handle, callbackCaptureEnd, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerClearPlaten(Handle, callbackClearPlaten, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerFrameAvailable(Handle, callbackFrameAvailable, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerReconnected(Handle, callbackReconnected, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerReconnectionFailed(Handle, callbackReconnectionFailed, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerRollBegin(Handle, callbackRollBegin, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerRollRestart(Handle, callbackRollRestart, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerTrigger(Handle, callbackTrigger, IntPtr.Zero);
						LiveScanExternals.AddEventHandlerWarmedUpStateChange(Handle, callbackWarmedUpStateChange, IntPtr.Zero);
					} catch (InvalidDeviceException) {
						// An unplugged or uninitialized device is rolled back and the call returns
						// normally, without throwing.
						UnregisterCallbacks();
					} catch (NotInitializedException) {
						UnregisterCallbacks();
					} catch (OutOfMemoryException) {
						// Memory and library errors roll back best-effort, then rethrow the
						// original exception. A failure during rollback is swallowed so it cannot
						// mask that exception.
						try {
							UnregisterCallbacks();
						} catch (OutOfMemoryException) {
							// We can't do anything about this, we're most-likely out of memory.
						} catch (LibraryErrorException) {
							// We can't do anything about this, we're most-likely out of memory.
						}
						throw;
					} catch (LibraryErrorException) {
						try {
							UnregisterCallbacks();
						} catch (OutOfMemoryException) {
							// We can't do anything about this, we're most-likely out of memory.
						} catch (LibraryErrorException) {
							// We can't do anything about this, we're most-likely out of memory.
						}
						throw;
					}
				}
			}
		}
		
		/// <summary>Unregisters all non-asynchronous callbacks from the library.</summary>
		/// <remarks>
		/// This method should mostly never need to be invoked directly. It is automatically invoked by the <see cref="LiveScanDevice.Close"/> method.
		/// </remarks>
		public void UnregisterCallbacks() {
			// From IdW.Net documentation:
			//  Only one thread can register and unregister an event at any one time.
			//  EG: Two events can't register or unregister at the same time. This is internally locked in this function.
			lock (registerCallbacksLock) {
				// Does nothing unless a registration has started.
				if (registeredCallbacks) {
					try {
						LiveScanExternals.RemoveEventHandlerButtonDown(Handle, callbackButtonDown);
						LiveScanExternals.RemoveEventHandlerButtonUp(Handle, callbackButtonUp);
						LiveScanExternals.RemoveEventHandlerCaptureBegin(Handle, callbackCaptureBegin);
						LiveScanExternals.RemoveEventHandlerCaptureEnd(Handle, callbackCaptureEnd);
						LiveScanExternals.RemoveEventHandlerClearPlaten(Handle, callbackClearPlaten);
						LiveScanExternals.RemoveEventHandlerFrameAvailable(Handle, callbackFrameAvailable);
						LiveScanExternals.RemoveEventHandlerReconnected(Handle, callbackReconnected);
						LiveScanExternals.RemoveEventHandlerReconnectionFailed(Handle, callbackReconnectionFailed);
						LiveScanExternals.RemoveEventHandlerRollBegin(Handle, callbackRollBegin);
						LiveScanExternals.RemoveEventHandlerRollRestart(Handle, callbackRollRestart);
						LiveScanExternals.RemoveEventHandlerTrigger(Handle, callbackTrigger);
						LiveScanExternals.RemoveEventHandlerWarmedUpStateChange(Handle, callbackWarmedUpStateChange);
						// Cleared only after every removal succeeds. If a removal throws, the flag
						// stays set and a later call attempts all removals again.
						registeredCallbacks = false;
					} catch (InvalidDeviceException) {
						// This exception is expected when a call is made to unregister a device that has previously been unplugged.
					} catch (NotInitializedException) {
						// This exception would happen if an attempt is made to unplug a device before it has been registered.
					}
				}
			}
		}
		#endregion
		
		#region Device Callbacks
		
		/// <summary>
		/// The device callbacks run on a library thread and turn native event structures into the
		/// public events.
		/// </summary>
		private void DeviceButtonDown(IntPtr args, IntPtr data) {
			NativeButtonDownEventArgs nativeArgs = new NativeButtonDownEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			OnButtonDown(new ButtonDownEventArgs(nativeArgs.ButtonType));
		}
		
		private void DeviceButtonUp(IntPtr args, IntPtr data) {
			NativeButtonUpEventArgs nativeArgs = new NativeButtonUpEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			// Duration arrives in milliseconds.
			OnButtonUp(new ButtonUpEventArgs(nativeArgs.ButtonType, TimeSpan.FromMilliseconds(nativeArgs.Duration)));
		}
		
		private void DeviceCaptureBegin(IntPtr args, IntPtr data) {
			OnCaptureBegin(EventArgs.Empty);
		}
		
		private void DeviceCaptureEnd(IntPtr args, IntPtr data) {
			NativeCaptureEndEventArgs nativeArgs = new NativeCaptureEndEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			// The args are disposed when the handlers return, so handlers must not keep them
			// afterwards.
			using (CaptureEndEventArgs cea = new CaptureEndEventArgs(nativeArgs.BitmapHandle, nativeArgs.Data, CreateSegmentationResult(nativeArgs.SegmentationData), nativeArgs.SchemaState, TimeSpan.FromMilliseconds(nativeArgs.SchemaResetDelay), new Size(nativeArgs.Width, nativeArgs.Height), nativeArgs.Resolution)) {
				OnCaptureEnd(cea);
				// SchemaState is the one field a CaptureEnd handler may change. It is copied into
				// the native structure, which is then written back to args.
				nativeArgs.SchemaState = cea.SchemaState;
			}
			// Update for changes to parameters that can be modified on CaptureEnd callback.
			Marshal.StructureToPtr(nativeArgs, args, false);
		}
		
		private void DeviceClearPlaten(IntPtr args, IntPtr data) {
			NativeClearPlatenEventArgs nativeArgs = new NativeClearPlatenEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			ClearPlatenEventArgs cpea = new ClearPlatenEventArgs();
			OnClearPlaten(cpea);
			// A handler's Cancel is written back to the library's buffer so that the library can
			// act on it.
			nativeArgs.Cancel = cpea.Cancel;
			// Update for changes to parameters that can be modified on this callback.
			Marshal.StructureToPtr(nativeArgs, args, false);
		}
		
		private void DeviceInformationChange(IntPtr args, IntPtr data) {
			NativeDeviceInformation nativeArgs = new NativeDeviceInformation();
			Marshal.PtrToStructure(args, nativeArgs);
			// Updates the existing Identification in place, so references callers already hold see
			// the new values.
			Identification.Assign(new DeviceIdentification(nativeArgs.LiveScanType, nativeArgs.Make, nativeArgs.ManufactureDate, nativeArgs.Model, nativeArgs.SerialNumber, nativeArgs.SupportedOnPlatform));
			OnIdentificationChange(EventArgs.Empty);
		}
		
		private void DeviceFrameAvailable(IntPtr args, IntPtr data) {
			NativeFrameAvailableEventArgs nativeArgs = new NativeFrameAvailableEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			List<Point> exteriorPoints;
			// A zero count gives null, not an empty list, for both the exterior and interior
			// points.
			if (nativeArgs.ExteriorPointCount > 0) {
				exteriorPoints = new List<Point>(nativeArgs.ExteriorPointCount);
				int[] pointsX = new int[nativeArgs.ExteriorPointCount];
				int[] pointsY = new int[nativeArgs.ExteriorPointCount];
				Marshal.Copy(nativeArgs.ExteriorPointX, pointsX, 0, pointsX.Length);
				Marshal.Copy(nativeArgs.ExteriorPointY, pointsY, 0, pointsY.Length);
				for (int i = 0; i < pointsX.Length; i++) {
					exteriorPoints.Add(new Point(pointsX[i], pointsY[i]));
				}
			} else {
				exteriorPoints = null;
			}
			List<Point> interiorPoints;
			if (nativeArgs.InteriorPointCount > 0) {
				interiorPoints = new List<Point>(nativeArgs.InteriorPointCount);
				int[] pointsX = new int[nativeArgs.InteriorPointCount];
				int[] pointsY = new int[nativeArgs.InteriorPointCount];
				Marshal.Copy(nativeArgs.InteriorPointX, pointsX, 0, pointsX.Length);
				Marshal.Copy(nativeArgs.InteriorPointY, pointsY, 0, pointsY.Length);
				for (int i = 0; i < pointsX.Length; i++) {
					interiorPoints.Add(new Point(pointsX[i], pointsY[i]));
				}
			} else {
				interiorPoints = null;
			}
			// Cancel, SchemaState and Trigger are the fields a handler may change. They are copied
			// back after the handlers return and written to args below.
			using (FrameAvailableEventArgs fea = new FrameAvailableEventArgs(nativeArgs.BitmapHandle, nativeArgs.Data, CreateSegmentationResult(nativeArgs.SegmentationData), nativeArgs.DataPresent, nativeArgs.SchemaState, exteriorPoints, interiorPoints, nativeArgs.RollStart, nativeArgs.RollCurrent, nativeArgs.RollCanCaptureAt, nativeArgs.RollDirection, nativeArgs.EnoughRollData, new Size(nativeArgs.Width, nativeArgs.Height), nativeArgs.Resolution, nativeArgs.FrameTime, nativeArgs.ProcessingTime, nativeArgs.StillTime, nativeArgs.StillTimeRequired)) {
				OnFrameAvailable(fea);
				nativeArgs.Cancel = fea.Cancel;
				nativeArgs.SchemaState = fea.SchemaState;
				nativeArgs.Trigger = fea.Trigger;
			}
			// Update for changes to parameters that can be modified on GetFrame callback.
			Marshal.StructureToPtr(nativeArgs, args, false);
		}
		
		private void DeviceReconnected(IntPtr args, IntPtr data) {
			OnReconnected(EventArgs.Empty);
		}
		
		private void DeviceReconnectionFailed(IntPtr args, IntPtr data) {
			NativeReconnectionFailedEventArgs nativeArgs = new NativeReconnectionFailedEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			ReconnectionFailedEventArgs rfea = new ReconnectionFailedEventArgs(nativeArgs.Disconnected, nativeArgs.ErrorMessage);
			OnReconnectionFailed(rfea);
		}
		
		private void DeviceRollBegin(IntPtr args, IntPtr data) {
			OnRollBegin(EventArgs.Empty);
		}
		
		private void DeviceRollRestart(IntPtr args, IntPtr data) {
			NativeRollRestartEventArgs nativeArgs = new NativeRollRestartEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			// The library field is named resartType; the handler's Cancel is written back below.
			RollRestartEventArgs srea = new RollRestartEventArgs(nativeArgs.resartType, nativeArgs.IsManualTrigger);
			OnRollRestart(srea);
			nativeArgs.Cancel = srea.Cancel;
			Marshal.StructureToPtr(nativeArgs, args, false);
		}
		
		private void DeviceStatusChange(IntPtr args, IntPtr data) {
			NativeStatusChangeEventArgs nativeArgs = new NativeStatusChangeEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			// Status is updated before the event, so handlers reading Status see the new value.
			Status = nativeArgs.Status;
			OnStatusChange(new StatusChangeEventArgs(nativeArgs.Status, nativeArgs.PreviousStatus));
		}
		
		private void DeviceTrigger(IntPtr args, IntPtr data) {
			OnTrigger(EventArgs.Empty);
		}
		
		private void DeviceWarmedUpStateChange(IntPtr args, IntPtr data) {
			NativeWarmedUpStateChangeEventArgs nativeArgs = new NativeWarmedUpStateChangeEventArgs();
			Marshal.PtrToStructure(args, nativeArgs);
			OnWarmedUpStateChange(new WarmedUpStateChangeEventArgs(nativeArgs.State, nativeArgs.PreviousState));
		}

		private void DeviceSaveCalibrationData(IntPtr args, IntPtr data) {
			NativeCalibrationData nativeArgs = new NativeCalibrationData();
			Marshal.PtrToStructure(args, nativeArgs);
			// With no data, nothing is raised and nothing is written back; SaveFailed and
			// ErrorMessage keep the library's values.
			if (nativeArgs.CalibrationDataLength > 0) {
				// The data is copied into a managed array, so a handler can keep it after the
				// native buffer is gone.
				byte[] calibrationData = new byte[nativeArgs.CalibrationDataLength];
				Marshal.Copy(nativeArgs.CalibrationData, calibrationData, 0, nativeArgs.CalibrationDataLength);
				SaveCalibrationDataEventArgs scda = new SaveCalibrationDataEventArgs(calibrationData, nativeArgs.Reason);
				OnSaveCalibrationData(scda);
				// The handler reports a failed save through the args, and the outcome is written
				// back for the library.
				nativeArgs.SaveFailed = scda.SaveFailed;
				nativeArgs.ErrorMessage = scda.ErrorMessage;
				Marshal.StructureToPtr(nativeArgs, args, false);
			}
		}
		#endregion
		
		#region Event Raising
		/// <summary>
		/// Each raiser invokes its event only when a handler is attached; with no subscribers the
		/// notification is dropped.
		/// </summary>
		private void OnAsyncAcquireComplete(AsyncAcquireCompleteEventArgs e) {
			if (AsyncAcquireComplete!=null) {
				AsyncAcquireComplete(this, e);
			}
		}
		
		private void OnAsyncCalibrateComplete(AsyncCalibrateCompleteEventArgs e) {
			if (AsyncCalibrateComplete!=null) {
				AsyncCalibrateComplete(this, e);
			}
		}
		
		private void OnAsyncFrameRateTestComplete(AsyncFrameRateTestCompleteEventArgs e) {
			if (AsyncFrameRateTestComplete!=null) {
				AsyncFrameRateTestComplete(this, e);
			}
		}
		
		private void OnAsyncOpenComplete(AsyncOpenCompleteEventArgs e) {
			if (AsyncOpenComplete!=null) {
				AsyncOpenComplete(this, e);
			}
		}
		
		private void OnAsyncProcessingTestComplete(AsyncProcessingTestCompleteEventArgs e) {
			if (AsyncProcessingTestComplete!=null) {
				AsyncProcessingTestComplete(this, e);
			}
		}
		
		private void OnButtonDown(ButtonDownEventArgs e) {
			if (ButtonDown!=null) {
				ButtonDown(this, e);
			}
		}
		
		private void OnButtonUp(ButtonUpEventArgs e) {
			if (ButtonUp!=null) {
				ButtonUp(this, e);
			}
		}
		
		private void OnCaptureBegin(EventArgs e) {
			if (CaptureBegin!=null) {
				CaptureBegin(this, e);
			}
		}
		
		private void OnCaptureEnd(CaptureEndEventArgs e) {
			if (CaptureEnd!=null) {
				CaptureEnd(this, e);
			}
		}
		
		private void OnClearPlaten(ClearPlatenEventArgs e) {
			if (ClearPlaten!=null) {
				ClearPlaten(this, e);
			}
		}
		
		private void OnFrameAvailable(FrameAvailableEventArgs e) {
			if (FrameAvailable!=null) {
				FrameAvailable(this, e);
			}
		}
		
		private void OnIdentificationChange(EventArgs e) {
			if (IdentificationChange!=null) {
				IdentificationChange(this, e);
			}
		}
		
		private void OnReconnected(EventArgs e) {
			if (Reconnected!=null) {
				Reconnected(this, e);
			}
		}
		
		private void OnReconnectionFailed(ReconnectionFailedEventArgs e) {
			if (ReconnectionFailed!=null) {
				ReconnectionFailed(this, e);
			}
		}
		
		private void OnRollBegin(EventArgs e) {
			if (RollBegin!=null) {
				RollBegin(this, e);
			}
		}
		
		private void OnRollRestart(RollRestartEventArgs e) {
			if (RollRestart!=null) {
				RollRestart(this, e);
			}
		}

		private void OnSaveCalibrationData(SaveCalibrationDataEventArgs e) {
			if (SaveCalibrationData!=null) {
				SaveCalibrationData(this, e);
			}
		}
		
		private void OnStatusChange(StatusChangeEventArgs e) {
			if (StatusChange!=null) {
				StatusChange(this, e);
			}
		}
		
		private void OnTrigger(EventArgs e) {
			if (Trigger!=null) {
				Trigger(this, e);
			}
		}
		
		private void OnWarmedUpStateChange(WarmedUpStateChangeEventArgs e) {
			if (WarmedUpStateChange != null) {
				WarmedUpStateChange(this, e);
			}
		}
		#endregion

		/// <summary>Gets the date/time that the device was last calibrated.</summary>
		/// <returns>A <c>DateTime</c> representing the last date/time that the device was calibrated, or null if the device hasn't been calibrated.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public DateTime? CalibrationDateTime() {
			// An unplugged or uninitialized device is reported as disposed.
			try {
				return LiveScanExternals.DeviceCalibrationDateTime(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Closes the connection to the LiveScan device.</summary>
		/// <remarks>
		/// This method automatically unregisters all callbacks via <see cref="LiveScanDevice.UnregisterCallbacks"/>.
		/// </remarks>
		public void Close() {
			try {
				// Errors for a missing or uninitialized device are swallowed, so the callbacks are
				// always unregistered after this.
				LiveScanExternals.DeviceClose(Handle);
			} catch (InvalidDeviceException) {
				// This exception is expected when a call is made to close a device that has previously been unplugged.
			} catch (NotInitializedException) {
				// This exception would happen if an attempt was made to close the device before initialization.
			}
			UnregisterCallbacks();
		}
		
		/// <summary>Gets an object for gathering device history information.</summary>
		/// <param name="refresh">If <c>true</c>, refreshes the information in the object before returning it.</param>
		/// <returns>An object for gathering device history information.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public DeviceHistory DeviceHistory(bool refresh) {
			// Created once on first use and reused. With refresh false, the cached data is
			// returned as it stands.
			if (deviceHistory == null) {
				deviceHistory = new DeviceHistory(Handle);
			}
			if (refresh) {
				try {
					deviceHistory.Refresh();
				} catch (OutOfMemoryException) {
					// Rethrown unchanged; only the two types listed escape from Refresh.
					throw;
				} catch (LibraryErrorException) {
					throw;
				}
			}
			return deviceHistory;
		}

		/// <summary>Gets the image information for the specified print type.</summary>
		/// <param name="printType">The <see cref="PrintType"/>.</param>
		/// <returns>The image information for the specified print type.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public ImageInformation ImageInformation(PrintType printType) {
			try {
				return LiveScanExternals.DeviceGetImageInformation(Handle, printType);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Captures an image at the maximum size that the LiveScan device supports.</summary>
		/// <param name="printType">The <see cref="PrintType"/> to capture.</param>
		/// <param name="rescan">
		/// <c>true</c> to capture a new scan (asynchronous only) or revert back to position 3 and start awaiting a new print (synchronous only);
		/// <c>false</c> to capture from position 1.
		/// </param>
		/// <returns>
		/// <c>true</c> if the capture was successful and not canceled with <see cref="LiveScanDevice.CancelOperation" />;
		/// <c>false</c> if the capture was canceled with <see cref="LiveScanDevice.CancelOperation" />.
		/// </returns>
		/// <exception cref="System.ArgumentException">There was an error capturing an image, such as trying to capture a type that isn't supported.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The maximum image size was already captured.<note>You must either move to position 3 and attempt to get a new image,
		/// or specify <c>true</c> for the <c>rescan</c> parameter if not using <c>AcquireAsync</c>.</note>
		/// </exception>
		/// <exception cref="System.ObjectDisposedException">
		/// Device has been disposed or dispose has been called, there was an error capturing an image, such as trying to access an invalid <see cref="ImageInformation.Handle"/>, or capturing a light soros fingerprint without first calibrating with <see cref="LiveScanDevice.Calibrate" />.
		/// </exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was a device error capturing the image.</exception>
		public bool Acquire(PrintType printType, bool rescan) {
			bool result = true;
			try {
				// CaptureOptions is read on every call, so changes to that object apply to the
				// next acquire.
				result = LiveScanExternals.DeviceAcquireFingerprint(Handle, printType, CaptureOptions, rescan);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
			return result;
		}

		/// <summary>Captures an image at the size specified by <c>sizeHandle</c>.</summary>
		/// <param name="sizeHandle">The handle for the image size to capture.</param>
		/// <param name="scanMode">Whether to capture using the mode specified by the size, or force single scan mode.</param>
		/// <param name="rescan">
		/// <c>true</c> to capture a new scan (asynchronous only) or revert back to position 3 and start awaiting a new print (synchronous only);
		/// <c>false</c> to capture from position 1.
		/// </param>
		/// <returns>
		/// <c>true</c> if the capture was successful and not canceled with <see cref="LiveScanDevice.CancelOperation" />;
		/// <c>false</c> if the capture was canceled with <see cref="LiveScanDevice.CancelOperation" />.
		/// </returns>
		/// <exception cref="System.ArgumentException">There was an error capturing an image, such as trying to capture a type that isn't supported.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The maximum image size was already captured.<note>You must either move to position 3 and attempt to get a new image,
		/// or specify <c>true</c> for the <c>rescan</c> parameter if not using <c>AcquireAsync</c>.</note>
		/// </exception>
		/// <exception cref="System.ObjectDisposedException">
		/// Device has been disposed or dispose has been called, there was an error capturing an image, such as trying to access an invalid <see cref="ImageInformation.Handle"/>, or capturing a light soros fingerprint without first calibrating with <see cref="LiveScanDevice.Calibrate" />.
		/// </exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was a device error capturing the image.</exception>
		public bool Acquire(IntPtr sizeHandle, ScanMode scanMode, bool rescan) {
			bool result = true;
			try {
				result = LiveScanExternals.DeviceAcquireFingerprint(Handle, sizeHandle, scanMode, CaptureOptions, rescan);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
			return result;
		}

		/// <summary>Begins capturing an image at the size specified by <c>printType</c>.</summary>
		/// <param name="printType">The <see cref="PrintType"/> to capture.</param>
		/// <param name="rescan">
		/// <c>true</c> to capture a new scan (asynchronous only) or revert back to position 3 and start awaiting a new print (synchronous only);
		/// <c>false</c> to capture from position 1.
		/// </param>
		/// <exception cref="System.ArgumentException">There was an error capturing an image, such as trying to capture a type that isn't supported.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The maximum image size was already captured.<note>You must either move to position 3 and attempt to get a new image,
		/// or specify <c>true</c> for the <c>rescan</c> parameter if not using <c>AcquireAsync</c>.</note>
		/// </exception>
		/// <exception cref="System.ObjectDisposedException"><see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was a device error capturing the image.</exception>
		public void AcquireAsync(PrintType printType, bool rescan) {
			// Unlike Acquire, nothing here turns InvalidDevice or NotInitialized into
			// ObjectDisposedException. Failures after the capture starts arrive through
			// AsyncAcquireComplete.
			LiveScanExternals.DeviceAcquireFingerprint(Handle, printType, CaptureOptions, rescan, acquireEndCallback, IntPtr.Zero);
		}

		/// <summary>Begins capturing an image at the size specified by <c>sizeHandle</c>.</summary>
		/// <param name="sizeHandle">The handle for the image size to capture.</param>
		/// <param name="scanMode">Whether to capture using the mode specified by the size, or force single scan mode.</param>
		/// <param name="rescan">
		/// <c>true</c> to capture a new scan (asynchronous only) or revert back to position 3 and start awaiting a new print (synchronous only);
		/// <c>false</c> to capture from position 1.
		/// </param>
		/// <exception cref="System.ArgumentException">There was an error capturing an image, such as trying to capture a type that isn't supported.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The maximum image size was already captured.<note>You must either move to position 3 and attempt to get a new image,
		/// or specify <c>true</c> for the <c>rescan</c> parameter if not using <c>AcquireAsync</c>.</note>
		/// </exception>
		/// <exception cref="System.ObjectDisposedException"><see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was a device error capturing the image.</exception>
		public void AcquireAsync(IntPtr sizeHandle, ScanMode scanMode, bool rescan) {
			LiveScanExternals.DeviceAcquireFingerprint(Handle, sizeHandle, scanMode, CaptureOptions, rescan, acquireEndCallback, IntPtr.Zero);
		}

		/// <summary>Sets whether the LiveScan library or the application pack and saves calibration data files.</summary>
		/// <param name="calibrationData">
		/// The calibration data to save, or <c>null</c> to indicate that the library should save calibration data files. When set
		/// to <c>null</c>, this method doesn't return until the library has finished writing all of the calibration files;
		/// when set to non-<c>null</c>, this method doesn't return until the library has finished waiting for one more of the
		/// the calibration data files to be packed by the application (use separate calls to this method to save the calibration
		/// data for each capture or scan size).
		/// </param>
		/// <exception cref="System.ObjectDisposedException">The LiveScan device is closing or disposed.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error writing the calibration data files.</exception>
		public void ApplicationSavesCalibrationData(byte[] calibrationData) {
			try {
				// The field-held delegate is passed, so the library can still call it while
				// waiting for the application to pack data.
				LiveScanExternals.DeviceApplicationSavesCalibrationData(Handle, calibrationData, saveCalibrationCallback, IntPtr.Zero);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Creates and adds a custom capture size to the device.</summary>
		/// <param name="size">The <see cref="Size"/>.</param>
		/// <returns>The <see cref="ImageInformation"/> that is created.</returns>
		/// <exception cref="System.ArgumentException">One of the dimensions of <c>size</c> is negative, zero, or odd.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">The maximum size of a decompressed SlapCMAW image is 8,928,000 bytes.<br/>-or-<br/>The size specifed isn't supported by the device.</exception>
		public ImageInformation AddCustomSize(Size size) {
			try {
				return LiveScanExternals.DeviceAddCustomSize(Handle, size);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Removes a custom capture size from the device.</summary>
		/// <param name="size">The <see cref="Size"/>.</param>
		/// <exception cref="System.ArgumentException">One of the dimensions of <c>size</c> is negative, zero, or odd, or the size specified is not a custom size.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">The size specifed isn't supported by the device.</exception>
		public void RemoveCustomSize(Size size) {
			try {
				LiveScanExternals.DeviceRemoveCustomSize(Handle, size);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Determines whether the device accepts button presses software capture triggers.</summary>
		/// <returns><c>true</c> if the device accepts button presses software capture triggers, or <c>false</c> if it uses an external switch.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public bool ButtonsAvailable() {
			try {
				return LiveScanExternals.DeviceButtonsAvailable(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Calibrates the LiveScan device.</summary>
		/// <seealso cref="LiveScanDevice.CalibrationDateTime" />
		/// <seealso cref="LiveScanDevice.CancelOperation" />
		/// <seealso cref="LiveScanDevice.GetCalibrationStatus()" />
		/// <seealso cref="LiveScanDevice.GetCalibrationStatus(Size)" />
		/// <seealso cref="LiveScanDevice.CalibrateAsync" />
		public void Calibrate() {
			try {
				LiveScanExternals.DeviceCalibrate(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Begins calibrating the LiveScan device.</summary>
		public void CalibrateAsync() {
			// Completion, including errors mapped from the library, is reported through
			// AsyncCalibrateComplete.
			LiveScanExternals.DeviceCalibrate(Handle, calibrateEndCallback, IntPtr.Zero);
		}
		
		/// <summary>Determines if the device is capable of performing auto-calibration.</summary>
		/// <returns>
		/// <c>true</c> if the device is opened with <see cref="LiveScanDevice.Open"/>, the firmware is current
		/// with <see cref="LiveScanDevice.IsCurrentFirmwareVersion" />, and the device is capable of automatic calibration;
		/// <c>false</c> if it is not.
		/// </returns>
		/// <remarks>
		/// If the last calibration attempt failed due to an error and a warning was reported when calibrating, then auto-calibration
		/// will report a failure. However, the system can still be calibrated manually.
		/// </remarks>
		public bool CanCalibrate() {
			try {
				// An unplugged or uninitialized device reports false instead of throwing.
				return LiveScanExternals.DeviceCanCalibrate(Handle);
			} catch (InvalidDeviceException) {
				return false;
			} catch (NotInitializedException) {
				return false;
			}
		}
		
		/// <summary>Cancels capturing and calibrating.</summary>
		/// <remarks>
		/// This method doesn't return until the SelvoNia library has completely stopped capturing / calibrating
		/// and has freed memory from previous captures.
		/// </remarks>
		/// <seealso cref="LiveScanDevice.Acquire(PrintType, Boolean)" />
		/// <seealso cref="LiveScanDevice.Acquire(IntPtr, ScanMode, Boolean)" />
		/// <seealso cref="LiveScanDevice.AcquireAsync(PrintType, Boolean)" />
		/// <seealso cref="LiveScanDevice.AcquireAsync(IntPtr, ScanMode, Boolean)" />
		/// <seealso cref="LiveScanDevice.Calibrate" />
		/// <seealso cref="LiveScanDevice.CalibrateAsync" />
		public void CancelOperation() {
			try {
				// Never throws for a missing or uninitialized device, since there is then nothing
				// to cancel.
				LiveScanExternals.DeviceCancelOperation(Handle);
			} catch (InvalidDeviceException) {
			} catch (NotInitializedException) {
			}
		}
		
		/// <summary>Gets the capabilities for the device.</summary>
		/// <returns>The <see cref="DeviceCapabilities"/>.</returns>
		/// <exception cref="LibraryErrorException">There was an error in reading the device capabilities data.</exception>
		public DeviceCapabilities Capabilities() {
			try {
				return LiveScanExternals.DeviceGetCapabilities(Handle);
			} catch (InvalidDeviceException) {
				// A missing device yields a default capabilities object instead of an exception.
				return new DeviceCapabilities();
			} catch (NotInitializedException) {
				return new DeviceCapabilities();
			}
		}

		/// <summary>Gets the file information for the device.</summary>
		/// <returns>The <see cref="DeviceFileInformation"/>.</returns>
		/// <exception cref="LibraryErrorException">There was an error in reading the supported information.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public DeviceFileInformation FileInformation() {
			try {
				return LiveScanExternals.DeviceGetFileInformation(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Gets the firmware information for the device.</summary>
		/// <returns>The <see cref="DeviceFirmwareInformation"/>.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <seealso cref="LiveScanDevice.SetCurrentFirmware()" />
		/// <seealso cref="LiveScanDevice.SetFirmware(FirmwareVersion)" />
		/// <seealso cref="LiveScanDevice.UpgradeFirmware" />
		public DeviceFirmwareInformation FirmwareInformation() {
			try {
				return LiveScanExternals.DeviceGetFirmwareInformation(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>
		/// Called once per size during enumeration. cancel is never set, so every size is listed.
		/// </summary>
		private void EnumerateSizesHandler(IntPtr imageInformation, IntPtr data, ref bool cancel) {
			NativeImageInformation nativeInformation = new NativeImageInformation();
			Marshal.PtrToStructure(imageInformation, nativeInformation);
			availableSizes.Add(new ImageInformation(nativeInformation.Handle, new Size(nativeInformation.Width, nativeInformation.Height), nativeInformation.Resolution, nativeInformation.StandardType));
		}
		
		/// <summary>Enumerates the image sizes supported by the LiveScan device.</summary>
		public ReadOnlyCollection<ImageInformation> GetAvailableSizes() {
			ReadOnlyCollection<ImageInformation> result;
			// Callers take turns here because they all share the availableSizes buffer.
			lock (availableSizes) {
				availableSizes.Clear();
				try {
					LiveScanExternals.EnumerateDeviceImageSizes(Handle, EnumerateSizesHandler, IntPtr.Zero);
				} catch (InvalidDeviceException idex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
				} catch (NotInitializedException niex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
				}
				// A copy is taken before clearing, so the returned collection keeps its entries.
				result = new List<ImageInformation>(availableSizes).AsReadOnly();
				availableSizes.Clear();
			}
			return result;
		}

		/// <summary>Determines whether the device is calibrated, needs to be calibrate, or if calibration is not required.</summary>
		/// <returns>The <see cref="CalibrationStatus"/>.</returns>
		public CalibrationStatus GetCalibrationStatus() {
			try {
				// Passes no size, unlike the overload that asks about one size.
				return LiveScanExternals.DeviceCalibrationStatus(Handle, null);
			} catch (InvalidDeviceException) {
				// A missing device reports (false, false) instead of throwing.
				return new CalibrationStatus(false, false);
			} catch (NotInitializedException) {
				return new CalibrationStatus(false, false);
			}
		}

		/// <summary>Determines whether the device is calibrated, needs to be calibrate, or if calibration is not required.</summary>
		/// <param name="size">The <see cref="Size"/>.</param>
		/// <returns>The <see cref="CalibrationStatus"/>.</returns>
		public CalibrationStatus GetCalibrationStatus(Size size) {
			try {
				return LiveScanExternals.DeviceCalibrationStatus(Handle, size);
			} catch (InvalidDeviceException) {
				return new CalibrationStatus(false, false);
			} catch (NotInitializedException) {
				return new CalibrationStatus(false, false);
			}
		}

		/// <summary>Gets the state of a controlled LED.</summary>
		/// <param name="led">The <see cref="Led"/>.</param>
		/// <returns>The <see cref="LedState"/>.</returns>
		/// <exception cref="System.ArgumentException">The specified <see cref="Led"/> is invalid.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Trigger mode isn't LiveScan_TriggerLED, or the device doesn't have the specified <see cref="Led"/>.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error communicating with the device.</exception>
		public LedState GetLedState(Led led) {
			try {
				return LiveScanExternals.DeviceGetLedState(Handle, led);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Determines whether the current firmware version on the device is current for the library.</summary>
		/// <returns><c>true</c> if the device's firmware version is current, or otherwise <c>false</c>.</returns>
		/// <remarks>
		/// This method compares the current firmware version on the device with the version that the library would push to the device
		/// if <see cref="LiveScanDevice.SetCurrentFirmware" /> was called.
		/// </remarks>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error communicating with the device.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <seealso cref="LiveScanDevice.FirmwareInformation" />
		/// <seealso cref="LiveScanDevice.SetCurrentFirmware()" />
		/// <seealso cref="LiveScanDevice.SetFirmware(FirmwareVersion)" />
		/// <seealso cref="LiveScanDevice.UpgradeFirmware" />
		public bool IsCurrentFirmwareVersion() {
			try {
				return LiveScanExternals.DeviceIsCurrentFirmwareVersion(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Returns the maximum supported image size of the device.</summary>
		/// <returns>The maximum upported image size of the device.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public Size MaximumImageSize() {
			try {
				return LiveScanExternals.DeviceGetMaximumImageSize(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Returns the minimum supported image size of the device.</summary>
		/// <returns>The minimum upported image size of the device.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public Size MinimumImageSize() {
			try {
				return LiveScanExternals.DeviceGetMinimumImageSize(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Opens a connection to the LiveScan device.</summary>
		/// <param name="full">
		/// <c>true</c> to open all capture features of the LiveScan device; <c>false</c> to open support for only multiple single finger captures.
		/// Opening in non-full mode uses significantly less memory. Most opens will be full mode; non-full mode might be used
		/// for scenarios where quickly identifying a device and capturing a left or right index is required or when there is
		/// low memory overhead (paper records to microfilm scanners).
		/// </param>
		/// <param name="saveUsageData"><c>true</c> to track device operating usage information; <c>false</c> to not track operating usage information.</param>
		/// <returns><c>true</c> if the file was successfully opened; <c>false</c> if a connection couldn't be opened.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.TimeoutException">
		/// There was an error attempting to start the timeout/timer thread. The library requires a timeout/timer thread
		/// in order to exit properly when it is cancelled. If not successful at starting the thread then using the library
		/// will result in entire application hangs caused by orphaned threads blocking exit.<br/>
		/// Also, this exception can occur due to a library bug.
		/// </exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error opening the device.</exception>
		public bool Open(bool full, bool saveUsageData) {
			// Cleared first, so after this call it reflects only this attempt.
			OpenException = null;
			bool result = true;
			try {
				result = LiveScanExternals.DeviceOpen(Handle, full, saveUsageData);
			} catch (DeviceNeedsResetException dnrex) {
				OpenException = dnrex;
				throw;
			} catch (DeviceInUseException diuex) {
				OpenException = diuex;
				throw;
			} catch (UsbNotHighSpeedException hsex) {
				OpenException = hsex;
				throw;
			} catch (PlatformNotSupportedByDeviceException pnsexp) {
				OpenException = pnsexp;
				throw;
			} catch (DeviceErrorException deex) {
				OpenException = deex;
				throw;
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
			// Runs whether DeviceOpen returned true or false; any exception above skips it.
			RegisterCallbacks();
			return result;
		}

		/// <summary>Begins opening a connection to the LiveScan device.</summary>
		/// <param name="full">
		/// <c>true</c> to open all capture features of the LiveScan device; <c>false</c> to open support for only multiple single finger captures.
		/// Opening in non-full mode uses significantly less memory. Most opens will be full mode; non-full mode might be used
		/// for scenarios where quickly identifying a device and capturing a left or right index is required or when there is
		/// low memory overhead (paper records to microfilm scanners).
		/// </param>
		/// <param name="saveUsageData"><c>true</c> to track device operating usage information; <c>false</c> to not track operating usage information.</param>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.TimeoutException">
		/// There was an error attempting to start the timeout/timer thread. The library requires a timeout/timer thread
		/// in order to exit properly when it is cancelled. If not successful at starting the thread then using the library
		/// will result in entire application hangs caused by orphaned threads blocking exit.<br/>
		/// Also, this exception can occur due to a library bug.
		/// </exception>
		public void OpenAsync(bool full, bool saveUsageData) {
			// Results, including errors and callback registration, are handled in
			// AsyncOpenCompleteHandler.
			LiveScanExternals.DeviceOpen(Handle, full, saveUsageData, openEndCallback, IntPtr.Zero);
		}
		
		/// <summary>Initiates a software capture on the device.</summary>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public void PerformTrigger() {
			try {
				LiveScanExternals.DeviceTrigger(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Resets the device communications between image size changes to prevent communication slowdown.</summary>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error communicating with the device.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public void ResetBandwidth() {
			try {
				LiveScanExternals.DeviceResetBandwidth(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Automatically sets the current standard firmware version and other options for the library.</summary>
		/// <remarks>
		/// The firmware version that is set is based on what the library determines is appropriate for the device and platform.
		/// </remarks>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">
		/// There was an error upgrading the firmware, the device didn't answer appropriately during automatic updated,
		/// or the device that was auto-upgraded is no longer providing the same response.
		/// </exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The device isn't capable of replacing the firmware data.<br/>-or-<br/>
		/// The LiveScan device firmware version is unknown. This can occur, for instance, if the firmware is set to an invalid release.
		/// </exception>
		/// <seealso cref="LiveScanDevice.FirmwareInformation" />
		/// <seealso cref="LiveScanDevice.IsCurrentFirmwareVersion" />
		/// <seealso cref="LiveScanDevice.SetCurrentFirmware()" />
		/// <seealso cref="LiveScanDevice.SetFirmware(FirmwareVersion)" />
		/// <seealso cref="LiveScanDevice.UpgradeFirmware" />
		public void SetCurrentFirmware() {
			try {
				LiveScanExternals.DeviceSetCurrentFirmware(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Sets the firmware version for the device.</summary>
		/// <param name="firmwareVersion">
		/// The <see cref="FirmwareVersion"/> returned from <see cref="FirmwareVersion.Current"/>, <see cref="FirmwareVersion.Previous"/>,
		/// or <see cref="FirmwareVersion.OnDevice"/>.
		/// </param>
		/// <exception cref="System.ArgumentNullException">The firmware version argument is null.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">The device isn't capable of replacing the firmware data.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">
		/// There was an error setting the firmware. The device might not be upgraded. Try upgrading it using
		/// the <see cref="LiveScanDevice.UpgradeFirmware"/> method (Win32 only).
		/// </exception>
		/// <seealso cref="LiveScanDevice.FirmwareInformation" />
		/// <seealso cref="LiveScanDevice.IsCurrentFirmwareVersion" />
		/// <seealso cref="LiveScanDevice.SetCurrentFirmware()" />
		/// <seealso cref="LiveScanDevice.SetFirmware(FirmwareVersion)" />
		/// <seealso cref="LiveScanDevice.UpgradeFirmware" />
		public void SetFirmware(FirmwareVersion firmwareVersion) {
			// Checked before firmwareVersion.Handle is read.
			if (firmwareVersion == null) throw new ArgumentNullException(String.Format(CultureInfo.InvariantCulture, Properties.Resources.StrParameterCantBeNull, "firmwareVersion"));
			try {
				LiveScanExternals.DeviceSetFirmware(Handle, firmwareVersion.Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}

		/// <summary>Sets the state of the device's LEDs when in external LED trigger mode.</summary>
		/// <param name="led">The <see cref="Led"/>.</param>
		/// <param name="ledState">The <see cref="LedState"/>.</param>
		/// <exception cref="System.ArgumentException">The specified <see cref="Led"/> is invalid.<br/>-or-<br/>The specified <see cref="LedState"/> is invalid.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Trigger mode isn't LiveScan_TriggerLED, or the device doesn't have the specified <see cref="Led"/>.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error setting the state of the LEDs.</exception>
		public void SetLedState(Led led, LedState ledState) {
			try {
				LiveScanExternals.DeviceSetLedState(Handle, led, ledState);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Synchronously performs a test of the frame capture rate of the device.</summary>
		/// <param name="testType">The <see cref="FrameRateTestType"/>.</param>
		/// <param name="duration">The amount of time to attempt to keep capturing frames for.</param>
		/// <returns>The <see cref="FrameRateTestResult"/>.</returns>
		/// <exception cref="System.ArgumentException">The test type was LiveScan_FrameRateTestType_Rolling but the device doesn't support rolling fingerprint capture.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Attempting to test the frame rate when there are either already one or more images captured for the device.</exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error reading a frame from the device.</exception>
		public FrameRateTestResult TestFrameRate(FrameRateTestType testType, TimeSpan duration) {
			try {
				return LiveScanExternals.DeviceTestFrameRate(Handle, testType, duration);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Begins a test of the frame capture rate of the device.</summary>
		/// <param name="testType">The <see cref="FrameRateTestType"/>.</param>
		/// <param name="duration">The amount of time to attempt to keep capturing frames for.</param>
		/// <exception cref="System.ArgumentException">The test type was LiveScan_FrameRateTestType_Rolling but the device doesn't support rolling fingerprint capture.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Attempting to test the frame rate when there are either already one or more images captured for the device.</exception>
		public void TestFrameRateAsync(FrameRateTestType testType, TimeSpan duration) {
			LiveScanExternals.DeviceTestFrameRate(Handle, testType, duration, frameRateTestEndCallback, IntPtr.Zero);
		}

		/// <summary>Performs a synchronous test of the processor's ability to process a LiveScan 10-finger card.</summary>
		/// <returns>The <see cref="ProcessingTestResult"/>.</returns>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// There either already are one or more images captured for the device, or the library isn't licensed to run this test.
		/// </exception>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error performing the test or reading a frame.</exception>
		public ProcessingTestResult TestProcessing() {
			try {
				return LiveScanExternals.DeviceTestProcessing(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Begins a test of the processor's ability to process a LiveScan 10-finger card.</summary>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// There either already are one or more images captured for the device, or the library isn't licensed to run this test.
		/// </exception>
		public void TestProcessingAsync() {
			LiveScanExternals.DeviceTestProcessing(Handle, processingTestEndCallback, IntPtr.Zero);
		}

		/// <summary>Updates the device firmware to match the library firmware.</summary>
		/// <remarks>
		/// The firmware version that is used for the update is obtained by <see cref="LiveScanDevice.SetCurrentFirmware" />.
		/// </remarks>
		/// <exception cref="CyvaTro.Libraries.SelvoNia.DeviceErrorException">There was an error upgrading the firmware.</exception>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// The device isn't capable of replacing the firmware data.<br/>-or-<br/>
		/// The LiveScan device firmware version is unknown. This can occur, for instance, if the firmware is set to an invalid release.
		/// </exception>
		public void UpgradeFirmware() {
			try {
				LiveScanExternals.DeviceUpgradeFirmware(Handle);
			} catch (InvalidDeviceException idex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
			} catch (NotInitializedException niex) {
				throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
			}
		}
		
		/// <summary>Gets the handle for the device.</summary>
		/// <value>The <see cref="IntPtr"/>.</value>
		internal IntPtr Handle {
			// Set once by the constructor and never changed; every native call goes through it.
			get;
		}
		
		/// <summary>Gets the identifying information about the device.</summary>
		/// <value>The <see cref="SelvoNia.DeviceIdentification"/> object.</value>
		public DeviceIdentification Identification {
			get;
		}
		
		/// <summary>Gets the exception that occurred during the last call to <see cref="LiveScanDevice.Open(bool, bool)" />, or null if no exception occurred.</summary>
		public DeviceErrorException OpenException {
			// Written by Open and by the async open handler; null after a successful open.
			get; private set;
		}
		
		/// <summary>Gets an object that allows the options for the device to be manipulated.</summary>
		/// <value>The <see cref="SelvoNia.DeviceOptions"/> object.</value>
		public DeviceOptions Options {
			get;
		}

		/// <summary>Gets or sets the schema processing state of the device.</summary>
		/// <value>The <see cref="SelvoNia.SchemaState"/> enumeration value.</value>
		/// <exception cref="System.ObjectDisposedException">The <see cref="LiveScanDevice"/> is closing or disposed.</exception>
		public SchemaState SchemaState {
			get {
				try {
					return LiveScanExternals.DeviceGetSchemaState(Handle);
				} catch (InvalidDeviceException idex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
				} catch (NotInitializedException niex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
				}
			}
			set {
				try {
					LiveScanExternals.DeviceSetSchemaState(Handle, value);
				} catch (InvalidDeviceException idex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
				} catch (NotInitializedException niex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
				}
			}
		}

		/// <summary>Gets the status of the device.</summary>
		/// <value>The <see cref="SelvoNia.DeviceStatus"/> enumeration value.</value>
		public DeviceStatus Status {
			get;
			private set;
		} = DeviceStatus.Closed;
		
		/// <summary>Gets the options used for capturing.</summary>
		/// <value>The <see cref="CaptureOptions"/> object.</value>
		public CaptureOptions CaptureOptions {
			// One instance for the device's life. It can be changed but not replaced, and Acquire
			// passes it on every call.
			get;
		} = new CaptureOptions();

		/// <summary>Gets the segmentation options that were used for capturing and segmenting prints.</summary>
		/// <value>The <see cref="SegmentationOptions"/> object.</value>
		/// <seealso cref="LiveScanDevice.CaptureOptions" />
		[Obsolete("Use LiveScanDevice.CaptureOptions instead.")]
		public SegmentationOptions SegmentationOptions {
			// Builds a new wrapper around CaptureOptions on every read.
			get { return new SegmentationOptions(CaptureOptions); }
		}

		/// <summary>Gets the warmed up state of the device.</summary>
		/// <value>The <see cref="SelvoNia.WarmedUpState"/> object.</value>
		public WarmedUpState WarmedUpState {
			get {
				try {
					return LiveScanExternals.DeviceGetWarmedUpState(Handle);
				} catch (InvalidDeviceException idex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, idex);
				} catch (NotInitializedException niex) {
					throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, niex);
				}
			}
		}
	}
}
