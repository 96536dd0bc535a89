/*
 * Drives a Suprema fingerprint scanner through SupremaSdk as a MEF-exported scanner plugin.
 * Initialize sets up the SDK, the device options, the keypad callback and two one-shot timers.
 * StartCapture derives the capture mode and expected digit count from FingerPosition, then calls
 * the SDK until it succeeds or CheckForError accepts the error. The SDK then calls
 * CaptureCallback, which copies the image, raises OnImageCaptured and arms a 500 ms timer whose
 * Callback either restarts capture on the same finger or advances to the next one. CloseAllDevices
 * tears down the lights, overlays and view window, and defers ExitDevice to the second timer,
 * which Initialize disposes before reinitializing.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using CyvaTro.Abstract;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.Suprema.Enums;
using CyvaTro.Libraries.Suprema.Sdk;
using RsSdk;
using CyvaTro.Libraries.Suprema.Services;
using CyvaTro.Models;
using CyvaTro.UI.Helpers;

namespace CyvaTro.Fingerprint.Suprema
{
    /// <summary>
    /// Exported under the base scanner type with a Name of "Suprema", so a MEF container can pick
    /// this implementation by that metadata value.
    /// </summary>
    [Export(typeof(FingercyvaTroner))]
    [ExportMetadata("Name", "Suprema")]
    public class SupremaScanner : FingercyvaTronerWindowHost
    {
        readonly AdministrationSettings _administrationSettings;
        readonly IEventWriter _eventWriter;
        readonly IMessageBox _messageBox;

        [ImportingConstructor]
        public SupremaScanner(
            AdministrationSettings administrationSettings,
            IEventWriter eventWriter,
            IMessageBox messageBox)
        {
            // The Suprema property initializer runs before this constructor body, so Beep,
            // Overlays and Lights all receive the same SDK instance.
            Beep = new Beep(Suprema);
            Overlays = new Overlays(Suprema);
            Lights = new Lights(Suprema);
            ErrorMessages = new ErrorMessages();
            _administrationSettings = administrationSettings;
            _eventWriter = eventWriter;
            _messageBox = messageBox;
        }

        private SupremaSdk Suprema { get; } = new();
        /// <summary>
        /// Maps the current finger position to an SDK mode. Any position between UnknownPalm and
        /// LeftHypothenar in enum order is a palm: names starting with "Right" give FlatRightPalm,
        /// and every other one, including UnknownPalm, gives FlatLeftPalm. Remaining positions
        /// become RollFinger when rolled, otherwise FlatSingleFinger.
        /// </summary>
        private CaptureMode CaptureMode => FingerPosition switch
        {
            Efts.Enums.FingerPosition.PlainLeftFour => CaptureMode.FlatLeftFourFingers,
            Efts.Enums.FingerPosition.PlainRightFour => CaptureMode.FlatRightFourFingers,
            Efts.Enums.FingerPosition.PlainBothThumbs => CaptureMode.FlatTwoFingers,
            >= Efts.Enums.FingerPosition.UnknownPalm
                and <= Efts.Enums.FingerPosition.LeftHypothenar => FingerPosition.ToString().StartsWith("Right") ? CaptureMode.FlatRightPalm : CaptureMode.FlatLeftPalm,
            _ => FingerPosition.IsRolled() ? CaptureMode.RollFinger : CaptureMode.FlatSingleFinger,
        };

        /// <summary>
        /// Set by RestartTimer and read by Callback on the timer thread to choose between retrying
        /// and advancing.
        /// </summary>
        private bool _retrySameFinger;
        /// <summary>
        /// Filled lazily through ??= on first read. Nothing in this class resets these three
        /// caches, so they keep the first device's values.
        /// </summary>
        private string? _model;

        private string? _serialNo;

        private string? _version;

        /// <summary>
        /// Both timers are created disarmed in Initialize. _timer fires Callback 500 ms after a
        /// capture, and _exitAllDevicesTimer fires ExitDevice 500 ms after CloseAllDevices.
        /// </summary>
        private Timer? _timer;
        private Timer? _exitAllDevicesTimer;

        public override bool CanCapture => true;

        public override bool IsConnected
        {
            get
            {
                try
                {
                    // Any SDK exception while probing for the device is reported as not connected.
                    return Suprema.IsInitialized && this.Suprema.DeviceIsPresent();
                }
                catch
                {
                    return false;
                }
            }
        }

        public override string Make => "Suprema";

        public override string Model => _model ??= ToDisplayString(Suprema.DeviceInfo.productName);

        public override string SerialNo => _serialNo ??= ToDisplayString(Suprema.DeviceInfo.deviceID);

        public override string Version => _version ??= ToDisplayString(Suprema.SdkInfo.version);

        /// <summary>
        /// Reads ASCII up to the first zero byte. For example, bytes 41 42 00 43 give "AB". A
        /// buffer with no zero byte is read whole, and null gives an empty string.
        /// </summary>
        private static string ToDisplayString(byte[] buffer)
        {
            if (buffer is null)
            {
                return string.Empty;
            }

            var terminator = Array.IndexOf(buffer, (byte)0);
            if (terminator < 0)
            {
                terminator = buffer.Length;
            }

            return Encoding.ASCII.GetString(buffer, 0, terminator);
        }

        public override void AbortCapture()
        {
            // Does nothing unless a capture is in progress.
            if (!IsScanning)
            {
                return;
            }

            // When camera is stopped while waiting to capture,
            // Sometimes camera still onDispose the image even if we aborted.
            // Stop the scanner first. Then wait for a short time for the onDispose to be called and stop.
            Suprema.AbortCapture();
            Overlays.Clear();
            Thread.Sleep(100);
            IsScanning = false;
        }

        public override void Calibrate()
        {
            // A zero result from the SDK means initialization failed. Unlike Initialize, this
            // throws instead of returning false.
            if (Suprema.Initialize() == 0)
            {
                throw new InvalidOperationException(Properties.Resources.ScannerCouldNotBeInitialized);
            }

            IsInitialized = true;

            try
            {
                Suprema.InitDevice();
                Suprema.Calibrate();
            }
            finally
            {
                // Runs even if InitDevice or Calibrate throws, so the device is released either
                // way.
                Suprema.ExitAllDevices();
            }
        }

        public override void CloseAllDevices()
        {
            // Both this wrapper's flag and the SDK's own flag must be set before there is anything
            // to tear down.
            if (!IsInitialized)
            {
                return;
            }

            if (!Suprema.IsInitialized)
            {
                return;
            }

            try
            {
                Lights.Clear();
            }
            catch
            {
                // Even successfully capturing an image, sometimes it throws an exception.
            }

            Overlays.Clear();
            Suprema.SetActiveKey(KeypadKeys.None);
            Suprema.StopViewWindow();

            // Capture is aborted only while a scan is running.
            if (IsScanning)
            {
                Suprema.AbortCapture();
            }

            // Suprema.IsInitialized will be true as long as fingerprint scanner is connected.
            Suprema.StopViewWindow();
            // ExitDevice runs 500 ms later on a timer thread rather than inline. A following
            // Initialize disposes this timer and exits the device itself.
            _exitAllDevicesTimer?.Change(500, Timeout.Infinite);
            IsScanning = false;
            IsInitialized = false;
        }

        public override string GetLicenseKey()
        {
            // The license key is the cached serial number, so it comes from the first device read.
            return this.SerialNo;
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        public override bool PartialInitialize()
        {
            return Initialize();
        }

        public override bool Initialize()
        {
            // Disposing the timer cancels any pending deferred exit. A non-null timer means an
            // earlier Initialize ran, so the device is exited synchronously here before the SDK is
            // initialized again.
            _exitAllDevicesTimer?.Dispose();
            if (IsInitialized || _exitAllDevicesTimer != null)
            {
                try
                {
                    Suprema.ExitDevice();
                }
                catch
                {
                }
            }

            // A zero result from the SDK is reported as false without throwing.
            if (Suprema.Initialize() == 0)
            {
                return false;
            }

            // The device must be initialized before these processing options are applied.
            Suprema.InitDevice();
            Suprema.AutomaticCalibrate = true;
            Suprema.AdvancedContrastEnhancement = false;
            Suprema.SetPreProcessing(PreProcessing.Balanced);
            Suprema.NoiseReduction = false;
            Suprema.ContrastEnhancement = false;
            SupremaSdk.SetSegRotateOption(false);

            // All controls on scanner are available.
            try
            {
                // A failure to enable the keypad keys is ignored, and initialization continues
                // without them.
                Suprema.SetActiveKey(KeypadKeys.All);
            }
            catch { }
            Suprema.KeypadCallback = new RSKeypadCallback(KeypadCallback);
            // Due time Infinite leaves both timers idle until Change arms them.
            _timer = new Timer(Callback, null, Timeout.Infinite, Timeout.Infinite);
            _exitAllDevicesTimer = new Timer(ExitAllDevicesCallback, null, Timeout.Infinite, Timeout.Infinite);
            IsInitialized = true;
            return IsInitialized;
        }

        /// <summary>
        /// The order matters: mode, minimum fingers, overlays and roll options are set, then the
        /// callback and flags, all before the SDK starts a capture that may invoke CaptureCallback.
        /// </summary>
        public override void StartCapture()
        {
            try
            {
                Suprema.CaptureMode = CaptureMode;
                Suprema.SetMinimumFingers(Annotations.GetExpectedDigits(FingerPosition));
                Overlays.SetupCaptureArea(FingerPosition, CaptureProfile);

                if (FingerPosition.IsRolled())
                {
                    Suprema.SetRollFingerOption(RollDirection.Automatic, RollProfile.Normal);
                }

                Lights.Show(FingerPosition, FingerColor.Yellow, false);

                Suprema.CaptureDataCallback = CaptureCallback;

                // Four-finger slaps follow the AutoCaptureSlaps administration setting. Every
                // other position always auto-captures.
                var autoCapture = FingerPosition switch
                {
                    Efts.Enums.FingerPosition.PlainRightFour
                    or Efts.Enums.FingerPosition.PlainLeftFour
                        => _administrationSettings.AutoCaptureSlaps,
                    _ => true,
                };

                IsScanning = true;
                IsRestart = false;
                IsKeypadReady = true;

                SupremaError error;
                // Retries for as long as the SDK reports an error and CheckForError returns false.
                // The loop stops on success or once CheckForError returns true.
                do
                {
                    error = Suprema.StartCapture(autoCapture, 0);
                }
                while (error != SupremaError.SUCCESS && !CheckForError((int)error));
            }
            catch (Exception e)
            {
                // Failures are logged and shown to the user rather than rethrown. IsScanning stays
                // true if the exception came after it was set.
                _eventWriter.Write(e);
                _messageBox.ShowWarning("Please unplug the scanner and plug it back in", "An Error Occurred");
            }
        }

        protected override void TakeCurrentImage()
        {
            // The three out values are discarded.
            Suprema.TakeCurrentImageData(10000, out _, out _, out _);
        }

        public override void UpdateSize()
        {
            var scale = 1.0;

            try
            {
                // If the DPI scale cannot be read, it stays at 1.0.
                scale = WindowsHelpers.GetScalingFactor(this.HostHwnd);
            }
            catch { }

            // True when either axis scale differs from 1. Only ScaleX is then used for the font
            // scale.
            var hasScale = Math.Abs(ScaleX - 1) > 0 || Math.Abs(ScaleY - 1) > 0;

            // This is from the Suprema documentation:
            // It is assumed the RS SDK starts rendering from the origin point (0, 0)
            // of device coordinates and uses width and height of scan window for the
            // future.  For example, if you are to specify a rectangular window whose
            // top-left corner has point (10, 20) in device coordinates and whose height
            // and width are 128 and 256, respectively, you can fill up the right, and
            // bottom of RSRect with 138 and 276, respectively.
            var width = Width * ScaleX * scale;
            var height = Height * ScaleY * scale;
            // The rectangle starts at the origin, so right and bottom equal the scaled size. For
            // example, a Width of 400 with ScaleX 1 and a DPI scale of 1.5 gives right = 600, with
            // the cast truncating any fraction.
            var viewWindow = new RSRect
            {
                x = 0,
                y = 0,
                right = (int)width,
                bottom = (int)height,
            };
            this.Suprema.SetViewWindow(HostHwnd, viewWindow);

            Overlays.FontScale = hasScale ? ScaleX : 1;
            Overlays.Initialize(new SizeF((float)width, (float)height));
            Overlays.SetupCaptureArea(FingerPosition, CaptureProfile);
        }

        /// <summary>
        /// Runs on a thread-pool thread when the 500 ms timer fires.
        /// </summary>
        private void Callback(object? state)
        {
            if (_retrySameFinger)
            {
                this.StartCapture();
            }
            else
            {
                base.OnCaptureNextFinger();
            }
        }

        private void CaptureCallback(int deviceHandle, int errorCode, nint imageHandle, int width, int height)
        {
            // The SDK can call back without an image, and such calls are ignored.
            if (imageHandle == IntPtr.Zero)
            {
                return;
            }

            var size = new Size(width, height);
            // The image is copied before the abort check, so an aborted capture is still copied
            // and then dropped.
            var imageData = CopyImage(imageHandle, size);

            // No more fingers on top of the scanner.
            if (errorCode == (int)SupremaError.CAPTURE_ABORTED)
            {
                return;
            }

            // Take image, but retry capturing.
            if (!CheckForError(errorCode))
            {
                // Retries the same finger 500 ms later.
                RestartTimer(true);
                return;
            }

            IsScanning = false;
            var args = new FingerprintCaptureEventArgs
            {
                CaptureType = FingerPosition,
                RawImageData = imageData,
                Size = size,
            };
            OnImageCaptured(args);
            // A handler that sets Cancel makes the same finger be captured again. Otherwise the
            // scanner advances to the next finger.
            RestartTimer(args.Cancel);
        }

        private void ExitAllDevicesCallback(object? state) => Suprema.ExitDevice();

        private void KeypadCallback(int deviceHandle, uint keyMask)
        {
            // keyMask is compared for an exact value, so a mask reporting two keys at once matches
            // neither case.
            switch (keyMask)
            {
                case (uint)KeypadKeys.Play:
                    PlayButton();
                    break;
                case (uint)KeypadKeys.Stop:
                    StopButton();
                    break;
                default:
                    break;
            }
        }

        private void RestartTimer(bool retry)
        {
            try
            {
                _retrySameFinger = retry;
                // Exceptions are swallowed, for example when the timer is null before Initialize
                // or has already been disposed.
                _timer!.Change(500, Timeout.Infinite);
            }
            catch { }
        }

        public override void Dispose()
        {
            // The base class is disposed first, then the capture timer, so no further Callback
            // fires.
            base.Dispose();
            IsInitialized = false;
            _timer?.Dispose();
        }
    }
}
