/*
 * Wraps the RealScanSDK native calls for a single scanner device and turns their integer status
 * codes into exceptions or typed results. InitDevice stores the device handle that the device
 * calls pass back to the SDK. ExitDevice and ExitAllDevices reset that handle to zero along with
 * the stored callbacks. Configuration calls go through CheckForError, which throws unless the
 * shared ErrorMessages table marks the code ignorable. StartCapture and the Take* methods instead
 * return the code as a SupremaError for the caller to inspect. Capture mode, flat sensitivity and
 * the mode-LED flag share one native setter, so each of those properties reads the current values
 * back before writing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Libraries.Suprema.Enums;
using CyvaTro.Libraries.Suprema.Services;
using RsSdk;
using FingerPosition = CyvaTro.Efts.Enums.FingerPosition;
using SupremaError = CyvaTro.Libraries.Suprema.Enums.SupremaError;
using SupremaFinger = CyvaTro.Libraries.Suprema.Enums.SupremaFinger;

namespace CyvaTro.Libraries.Suprema.Sdk
{
    /// <summary>
    /// Thin wrapper around RealScanSDK.dll
    /// </summary>
    public class SupremaSdk
    {
        /// <summary>Handle returned by <see cref="RsSdk.RealScanSDK.RS_InitDevice"/>; zero when not initialized.</summary>
        private int _deviceHandle;
        /// <summary>
        /// Shared by all instances. CheckForError asks it whether a code is ignorable and, if the
        /// code is not, asks it for the exception message.
        /// </summary>
        private static readonly ErrorMessages _errorMessages = new();
        /// <summary>
        /// These callback fields keep a managed reference to each callback handed to the native
        /// SDK, so it stays reachable while registered. Both exit methods set them to null.
        /// </summary>
        private RSKeypadCallback _keypadCallback;
        private CaptureDataCallback _captureCallback;
        private RSPreviewDataCallback _previewCallback;
        /// <summary>
        /// Cached mode-LED flag. RS_GetCaptureMode returns only the mode and the sensitivity, so
        /// every RS_SetCaptureMode call in this class resends this value. It starts false and only
        /// the ModeLed setter changes it.
        /// </summary>
        private bool _modeLed;

        /// <summary>
        /// Initializes the SDK using built-in settings.
        /// </summary>
        /// <returns>
        /// SDK detail information indicating what device products are detected:
        /// bit[0] - RealScan 10
        /// bit[1] – RealScan 10P
        /// bit[2] – RealScan-A
        /// bit[3] – RealScan-APL
        /// bit[7] – RealScan-APLM
        /// </returns>
        public int Initialize()
        {
            // The native call fills sdkDetailInfo through ref. A non-ignorable status throws, so a
            // failure surfaces as an exception rather than as a zero mask.
            int sdkDetailInfo = 0;
            CheckForError(RealScanSDK.RS_InitSDK(null!, 0, ref sdkDetailInfo));
            return sdkDetailInfo;
        }

        /// <summary>
        /// Initializes the SDK with the specified configuration file.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file containing the parameters for RealScanSDK.
        /// If no path is given, the file must exist in the application folder.
        /// For more configurations, contact Suprema Inc.
        /// </param>
        /// <returns>
        /// SDK detail information indicating what device products are detected:
        /// bit[0] - RealScan 10
        /// bit[1] – RealScan 10P
        /// bit[2] – RealScan-A
        /// bit[3] – RealScan-APL
        /// bit[7] – RealScan-APLM
        /// </returns>
        public int Initialize(string fileName)
        {
            int sdkDetailInfo = 0;
            // Encoding.ASCII turns any non-ASCII character into '?', so the path must be plain
            // ASCII. A null fileName throws ArgumentNullException before the SDK is called.
            CheckForError(RealScanSDK.RS_InitSDK(Encoding.ASCII.GetBytes(fileName), 0, ref sdkDetailInfo));
            return sdkDetailInfo;
        }

        /// <summary>
        /// Reflects only the device handle, not whether Initialize has run. ExitDevice and
        /// ExitAllDevices use it to skip the native exit when no device is open.
        /// </summary>
        public bool IsInitialized => _deviceHandle != 0;

        /// <summary>
        /// Initializes the device.
        /// </summary>
        public void InitDevice()
        {
            int handle = 0;

            // Always opens device index 0. CheckForError throws before the handle is stored, so on
            // failure the previous handle is kept.
            CheckForError(RealScanSDK.RS_InitDevice(0, ref handle));

            _deviceHandle = handle;
        }

        /// <summary>
        /// Deinitializes the specified device.
        /// </summary>
        public void ExitDevice()
        {
            // A native failure throws here, so the handle and the callbacks below are cleared only
            // after a successful exit.
            if (IsInitialized)
                CheckForError(RealScanSDK.RS_ExitDevice(_deviceHandle));

            _keypadCallback = null;
            _captureCallback = null;
            _previewCallback = null;
            _deviceHandle = 0;
        }

        /// <summary>
        /// Deinitializes all devices that this SDK has found.
        /// </summary>
        public void ExitAllDevices()
        {
            // Unlike ExitDevice, this swallows any failure of the native call, so the handle and
            // the callbacks are cleared in every case.
            if (IsInitialized)
            {
                try
                {
                    CheckForError(RealScanSDK.RS_ExitAllDevices());
                }
                catch
                {
                    // ignored
                }
            }

            _keypadCallback = null;
            _captureCallback = null;
            _previewCallback = null;
            _deviceHandle = 0;
        }

        /// <summary>
        /// Static because it needs no device handle. The zero check lets callers pass the out
        /// pointer of a Take* call that left it at IntPtr.Zero.
        /// </summary>
        public static void FreeImageData(IntPtr data)
        {
            if (data != IntPtr.Zero)
            {
                RealScanSDK.RS_FreeImageData(data);
            }
        }

        public void Calibrate()
        {
            // Uses the current handle, which is 0 until InitDevice succeeds and again after an
            // exit.
            CheckForError(RealScanSDK.RS_Calibrate(_deviceHandle));
        }

        public void SelfTest(Enums.SelfTest test)
        {
            // The enum value is sent unchanged as int: Illumination sends 1 and Dirt sends 2.
            CheckForError(RealScanSDK.RS_SelfTest(_deviceHandle, (int)test));
        }

        public static void SetSegRotateOption(bool isRotating)
        {
            // Takes no device handle, so this static call does not depend on InitDevice having run
            // on this instance.
            CheckForError(RealScanSDK.RS_SetSegRotateOption(isRotating));
        }

        public RSDeviceInfo DeviceInfo
        {
            get
            {
                // Each read is a fresh native query. A non-ignorable status throws instead of
                // returning a default struct.
                var di = new RSDeviceInfo();

                CheckForError(RealScanSDK.RS_GetDeviceInfo(_deviceHandle, ref di));

                return di;
            }
        }

        public RSSDKInfo SdkInfo
        {
            get
            {
                // Passes no device handle, so the result does not depend on which device this
                // instance has open.
                var si = new RSSDKInfo();

                CheckForError(RealScanSDK.RS_GetSDKInfo(ref si));

                return si;
            }
        }

        public Size ImageSize
        {
            get
            {
                int w = 0, h = 0;

                // Width and height come back through ref arguments and are packed into a
                // System.Drawing.Size.
                CheckForError(RealScanSDK.RS_GetImageSize(_deviceHandle, ref w, ref h));

                return new Size(w, h);
            }
        }

        /// <summary>
        /// Checks whether device is present.
        /// </summary>
        /// <returns><see langword="true"/> if device is present; otherwise, <see langword="false"/></returns>
        public bool DeviceIsPresent()
        {
            var info = new RSDeviceInfo();
            // Makes the same query as DeviceInfo but compares the status to 0 instead of calling
            // CheckForError. Any nonzero code, even one CheckForError would ignore, reports the
            // device as absent, and nothing is thrown.
            return RealScanSDK.RS_GetDeviceInfo(_deviceHandle, ref info) == 0;
        }

        public void SetActiveKey(KeypadKeys keypadKeys)
        {
            // KeypadKeys is a byte flag set, so keys combine bitwise: Play | Stop sends 0x60.
            CheckForError(RealScanSDK.RS_SetActiveKey(_deviceHandle, (byte)keypadKeys));
        }

        public KeypadKeys GetKeyStatus()
        {
            var keyStatus = 0;

            CheckForError(RealScanSDK.RS_GetKeyStatus(_deviceHandle, ref keyStatus));

            // Casting through byte keeps only the low 8 bits of the status, so a native 0x120
            // becomes 0x20 and reads as Play.
            return (KeypadKeys)(byte)keyStatus;
        }

        /// <summary>
        /// Registers the keypad callback.
        /// </summary>
        /// <param name="keyCallback">The key callback.</param>
        public void RegisterKeypadCallback(RSKeypadCallback keyCallback)
        {
            // The callback is stored before registering, so the instance registered with the SDK
            // is the one the KeypadCallback getter returns.
            _keypadCallback = keyCallback;
            CheckForError(RealScanSDK.RS_RegisterKeypadCallback(_deviceHandle, _keypadCallback));
        }

        /// <summary>
        /// Gets/Sets the keypad callback.
        /// </summary>
        public RSKeypadCallback KeypadCallback
        {
            get => _keypadCallback;
            set
            {
                // Registration uses the current handle, so assigning this before InitDevice
                // registers against handle 0.
                _keypadCallback = value;

                // We need to do this when passing null too.
                RealScanSDK.RS_RegisterKeypadCallback(_deviceHandle, _keypadCallback);
            }
        }

        public CaptureDataCallback CaptureDataCallback
        {
            get => _captureCallback;
            set
            {
                // The field is updated first, so the stored reference matches what the native side
                // was given.
                _captureCallback = value;

                // We need to do this when passing null too.
                RealScanSDK.RS_RegisterCaptureDataCallback(_deviceHandle, _captureCallback);
            }
        }

        public RSPreviewDataCallback PreviewCallback
        {
            get => _previewCallback;
            set
            {
                _previewCallback = value;

                // We need to do this when passing null too.
                RealScanSDK.RS_RegisterPreviewCallback(_deviceHandle, _previewCallback);
            }
        }

        /// <summary>
        /// Sets the view window.
        /// </summary>
        /// <param name="windowHandle">The window handle.</param>
        /// <param name="drawRectangle">The drawing rectangle.</param>
        public void SetViewWindow(IntPtr windowHandle, RSRect drawRectangle)
        {
            // This wrapper always passes false as the last argument; the rectangle is passed by
            // value.
            CheckForError(RealScanSDK.RS_SetViewWindow(_deviceHandle, windowHandle, drawRectangle, false));
        }

        public void StopViewWindow()
        {
            CheckForError(RealScanSDK.RS_StopViewWindow(_deviceHandle));
        }

        public void ShowOverlay(int? overlayHandle, bool show)
        {
            // A null overlay handle makes this a no-op, so callers can pass a handle that was
            // never created.
            if (overlayHandle == null)
                return;

            CheckForError(RealScanSDK.RS_ShowOverlay(overlayHandle.Value, show));
        }

        public void ShowAllOverlay(bool show)
        {
            // Applies to every overlay on the current device rather than to a single overlay
            // handle.
            RealScanSDK.RS_ShowAllOverlay(_deviceHandle, show);
        }

        public void RemoveOverlay(int? overlayHandle)
        {
            // Same null no-op as ShowOverlay. Here the overlay handle, not the device handle,
            // identifies what is removed.
            if (overlayHandle == null)
                return;

            CheckForError(RealScanSDK.RS_RemoveOverlay(overlayHandle.Value));
        }

        public void RemoveAllOverlay()
        {
            CheckForError(RealScanSDK.RS_RemoveAllOverlay(_deviceHandle));
        }

        public void AddOverlayQuadrangle(RSOverlayQuadrangle quadrangle, out int overlayHandle)
        {
            // The out value must be assigned before it can be passed by ref. The SDK writes the
            // new overlay's handle into it, and ShowOverlay and RemoveOverlay later take that
            // handle.
            overlayHandle = 0;
            CheckForError(RealScanSDK.RS_AddOverlayQuadrangle(_deviceHandle, ref quadrangle, ref overlayHandle));
        }

        public void AddOverlayLine(RSOverlayLine line, out int overlayHandle)
        {
            overlayHandle = 0;
            CheckForError(RealScanSDK.RS_AddOverlayLine(_deviceHandle, ref line, ref overlayHandle));
        }

        public void AddOverlayText(RSOverlayText text, out int overlayHandle)
        {
            overlayHandle = 0;
            CheckForError(RealScanSDK.RS_AddOverlayText(_deviceHandle, ref text, ref overlayHandle));
        }

        public CaptureMode CaptureMode
        {
            get
            {
                // The same call also fetches the flat sensitivity, which is discarded here;
                // FlatAutoSensitivity is the property that reads it.
                var captureMode = 0;
                var flatSensitivity = 0;

                CheckForError(RealScanSDK.RS_GetCaptureMode(_deviceHandle, ref captureMode, ref flatSensitivity));

                return (CaptureMode)captureMode;
            }
            set
            {
                // The current mode is read only to obtain the sensitivity. With sensitivity High
                // (1) and value RollFinger, the call becomes RS_SetCaptureMode(handle, 1, 1,
                // _modeLed), so the sensitivity and the LED flag survive a mode change.
                var currentMode = 0;
                var flatSensitivity = 0;

                CheckForError(RealScanSDK.RS_GetCaptureMode(_deviceHandle, ref currentMode, ref flatSensitivity));

                CheckForError(RealScanSDK.RS_SetCaptureMode(_deviceHandle, (int)value, flatSensitivity, _modeLed));
            }
        }

        public bool AutomaticCalibrate
        {
            get
            {
                // Each get queries the device, so every read costs one native call.
                var automaticCalibrate = false;

                CheckForError(RealScanSDK.RS_GetAutomaticCalibrate(_deviceHandle, ref automaticCalibrate));

                return automaticCalibrate;
            }
            set
            {
                CheckForError(RealScanSDK.RS_SetAutomaticCalibrate(_deviceHandle, value));
            }
        }

        public bool AutomaticContrast
        {
            get
            {
                var automaticContrast = false;

                CheckForError(RealScanSDK.RS_GetAutomaticContrast(_deviceHandle, ref automaticContrast));

                return automaticContrast;
            }
            set
            {
                CheckForError(RealScanSDK.RS_SetAutomaticContrast(_deviceHandle, value));
            }
        }

        public bool AdvancedContrastEnhancement
        {
            get
            {
                var advancedContrast = false;

                CheckForError(RealScanSDK.RS_GetAdvancedContrastEnhancement(_deviceHandle, ref advancedContrast));

                return advancedContrast;
            }
            set
            {
                CheckForError(RealScanSDK.RS_SetAdvancedContrastEnhancement(_deviceHandle, value));
            }
        }

        public int ManualContrast
        {
            get
            {
                var manualContrast = 0;

                CheckForError(RealScanSDK.RS_GetManualContrast(_deviceHandle, ref manualContrast));

                return manualContrast;
            }
            set
            {
                // Woah, we gotta limit this.
                value = Math.Max(0, Math.Min(40, value));
                // value is already clamped to 0..40: 55 is sent as 40 and -3 as 0. The getter
                // returns the device value without clamping.
                CheckForError(RealScanSDK.RS_SetManualContrast(_deviceHandle, value));
            }
        }

        /// <summary>
        /// Gets/Sets the flat finger auto-capture sensitivity.
        /// See <see cref="AutoSensitivity"/>.
        /// </summary>
        /// <value>The flat sensitivity.</value>
        public AutoSensitivity FlatAutoSensitivity
        {
            get
            {
                int currentMode = 0;
                int flatSensitivity = 0;

                CheckForError(RealScanSDK.RS_GetCaptureMode(_deviceHandle, ref currentMode, ref flatSensitivity));

                // The second value from RS_GetCaptureMode is cast straight to AutoSensitivity, so
                // a value above 2 yields an unnamed member rather than an error.
                return (AutoSensitivity)flatSensitivity;
            }
            set
            {
                int currentMode = 0;
                int flatSensitivity = 0;

                CheckForError(RealScanSDK.RS_GetCaptureMode(_deviceHandle, ref currentMode, ref flatSensitivity));

                // Keeps the current mode and the LED flag. In FlatSingleFinger (2) with value
                // Higher, the call is RS_SetCaptureMode(handle, 2, 2, _modeLed).
                CheckForError(RealScanSDK.RS_SetCaptureMode(_deviceHandle, currentMode, (int)value, _modeLed));
            }
        }

        public void SetPreProcessing(PreProcessing preProcessing)
        {
            // HighVisibility is sent as 2 and Balanced as 3.
            CheckForError(RealScanSDK.RS_SetPreProcessing(_deviceHandle, (int)preProcessing));
        }

        public PreProcessing GetPreProcessing()
        {
            var mode = 0;

            CheckForError(RealScanSDK.RS_GetPreProcessing(_deviceHandle, ref mode));

            // A device value other than 2 or 3 casts to an unnamed PreProcessing member rather
            // than throwing.
            return (PreProcessing)mode;
        }

        /// <summary>
        /// Gets/Sets the contrast enhancement option.
        /// </summary>
        /// <value>The contrast enhancement.</value>
        public bool ContrastEnhancement
        {
            get
            {
                bool contrast = false;
                bool noiseReduction = false;

                CheckForError(RealScanSDK.RS_GetPostProcessing(_deviceHandle, ref contrast, ref noiseReduction));

                return contrast;
            }
            set
            {
                bool contrast = false;
                bool noiseReduction = false;

                // Read-modify-write: the current noise-reduction flag is fetched so that only the
                // contrast flag changes when both are written back.
                CheckForError(RealScanSDK.RS_GetPostProcessing(_deviceHandle, ref contrast, ref noiseReduction));

                contrast = value;

                CheckForError(RealScanSDK.RS_SetPostProcessing(_deviceHandle, contrast, noiseReduction));
            }
        }

        /// <summary>
        /// Gets/Sets the noise reduction option.
        /// </summary>
        /// <value>The noise reduction.</value>
        public bool NoiseReduction
        {
            get
            {
                bool contrast = false;
                bool noiseReduction = false;

                CheckForError(RealScanSDK.RS_GetPostProcessing(_deviceHandle, ref contrast, ref noiseReduction));

                return noiseReduction;
            }
            set
            {
                bool contrast = false;
                bool noiseReduction = false;

                // Mirror of ContrastEnhancement: the contrast flag is read first and written back
                // unchanged.
                CheckForError(RealScanSDK.RS_GetPostProcessing(_deviceHandle, ref contrast, ref noiseReduction));

                noiseReduction = value;

                CheckForError(RealScanSDK.RS_SetPostProcessing(_deviceHandle, contrast, noiseReduction));
            }
        }

        /// <summary>
        /// Gets/Sets the reduction level.
        /// </summary>
        /// <value>The reduction level.</value>
        public int ReductionLevel
        {
            get
            {
                bool contrast = false;
                bool noiseReduction = false;
                int level = 0;

                // Uses the Ex variant, the only call in this class that returns the level
                // alongside the two flags.
                CheckForError(
                    RealScanSDK.RS_GetPostProcessingEx(_deviceHandle, ref contrast, ref noiseReduction, ref level));

                return level;
            }
            set
            {
                // NOTE: Hard-coding this value for now because it should never really
                // need to go much above 100
                value = Math.Max(10, Math.Min(200, value));

                bool contrast = false;
                bool noiseReduction = false;
                int level = 0;

                CheckForError(
                    RealScanSDK.RS_GetPostProcessingEx(_deviceHandle, ref contrast, ref noiseReduction, ref level));

                // value is already clamped to 10..200, so 5 becomes 10 and 250 becomes 200. Both
                // flags are written back exactly as read.
                level = value;

                CheckForError(RealScanSDK.RS_SetPostProcessingEx(_deviceHandle, contrast, noiseReduction, level));
            }
        }

        /// <summary>
        /// Gets/Sets led mode.
        /// </summary>
        /// <value>The led mode.</value>
        public bool ModeLed
        {
            // Returns the cached flag, not a device query.
            get => _modeLed;
            set
            {
                int currentMode = 0;
                int flatSensitivity = 0;

                // If this read throws, _modeLed stays unchanged. If the following set throws,
                // _modeLed already holds the new value.
                CheckForError(RealScanSDK.RS_GetCaptureMode(_deviceHandle, ref currentMode, ref flatSensitivity));

                _modeLed = value;

                CheckForError(RealScanSDK.RS_SetCaptureMode(_deviceHandle, currentMode, flatSensitivity, _modeLed));
            }
        }

        public void SetFingerLed(FingerPosition fingerPosition, FingerColor color)
        {
            if (color is FingerColor.None or FingerColor.Unknown)
            {
                // Off: RealScan has no colour value for it here; the mode LEDs are switched off by the caller.
                return;
            }

            // Green, Amber, Red and Yellow send 0, 1, 2 and 3 respectively, so Yellow sends 3 and
            // Red sends 2. Any other colour reaching this switch throws
            // ArgumentOutOfRangeException.
            var iled = color switch
            {
                FingerColor.Green => 0,
                FingerColor.Amber => 1,
                FingerColor.Yellow => 3,
                FingerColor.Red => 2,
                _ => throw new ArgumentOutOfRangeException(nameof(color), color, null)
            };

            // GetSupremaFinger throws InvalidEnumArgumentException for an unmapped position before
            // any LED changes. For example, RightIndex sends finger code 7.
            RealScanSDK.RS_SetFingerLED(_deviceHandle, (int)GetSupremaFinger(fingerPosition), iled);
        }

        public void SetModeLed(LedMode ledIndex, bool isOn)
        {
            // The LedMode value is sent as int; for example, Roll sends 4.
            CheckForError(RealScanSDK.RS_SetModeLED(_deviceHandle, (int)ledIndex, isOn));
        }

        public void SetRollFingerOption(RollDirection rollDirection, RollProfile rollProfile)
        {
            // The roll-mode argument is always 0; only the direction and the profile vary.
            CheckForError(
                RealScanSDK.RS_SetRollFingerOption(_deviceHandle, (int)rollDirection, 0,
                    (int)rollProfile));
        }

        /// <summary>
        /// Sets minimum number of fingerprints sent for fingerprint segmentation.
        /// </summary>
        /// <param name="numFingers">Minimum number of fingerprints</param>
        public void SetMinimumFingers(int numFingers)
        {
            CheckForError(RealScanSDK.RS_SetMinimumFinger(_deviceHandle, numFingers));
        }

        /// <summary>
        /// Gets the rolling direction.
        /// </summary>
        /// <returns>The roll direction.</returns>
        public RollDirection GetRollDirection()
        {
            var rollDirection = 0;
            var rollMode = 0;
            var rollProfile = 0;

            // One call returns direction, mode and profile. This method keeps only the direction,
            // and GetRollProfile keeps only the profile.
            CheckForError(RealScanSDK.RS_GetRollFingerOption(_deviceHandle, ref rollDirection, ref rollMode, ref rollProfile));

            return (RollDirection)rollDirection;
        }

        public RollProfile GetRollProfile()
        {
            var rollDirection = 0;
            var rollMode = 0;
            var rollProfile = 0;

            CheckForError(RealScanSDK.RS_GetRollFingerOption(_deviceHandle, ref rollDirection, ref rollMode, ref rollProfile));

            return (RollProfile)rollProfile;
        }

        public SupremaError StartCapture(bool autoCapture, int timeout)
        {
            // Returns the status as a SupremaError instead of calling CheckForError, so the caller
            // decides which codes count as failure.
            return (SupremaError)RealScanSDK.RS_StartCapture(_deviceHandle, autoCapture, timeout);
        }

        public void AbortCapture()
        {
            // A no-op when no device is open, so it can be called after ExitDevice without
            // reaching the SDK.
            if (_deviceHandle == 0)
                return;

            CheckForError(RealScanSDK.RS_AbortCapture(_deviceHandle));
        }

        public SupremaError TakeImageData(int timeout, out IntPtr imageData, out int width, out int height)
        {
            // The out values start at zero, so the caller sees IntPtr.Zero and 0x0 if the native
            // call leaves them untouched. FreeImageData accepts that zero pointer.
            imageData = IntPtr.Zero;
            width = 0;
            height = 0;

            return (SupremaError)RealScanSDK.RS_TakeImageData(_deviceHandle, timeout, ref imageData, ref width, ref height);
        }

        public SupremaError TakeImageDataEx(int timeout, FingerPosition fingerIndex, bool withLed, out IntPtr imageData, out int width, out int height)
        {
            imageData = IntPtr.Zero;
            width = 0;
            height = 0;

            // The FingerPosition is converted first, so an unmapped position throws
            // InvalidEnumArgumentException before the SDK is asked for an image.
            return (SupremaError)RealScanSDK.RS_TakeImageDataEx(_deviceHandle, timeout, (int)GetSupremaFinger(fingerIndex), withLed, ref imageData, ref width, ref height);
        }

        public SupremaError TakeCurrentImageData(int timeout, out IntPtr imageData, out int width, out int height)
        {
            imageData = IntPtr.Zero;
            width = 0;
            height = 0;

            // Same out defaults and status handling as TakeImageData, but the image comes from
            // RS_TakeCurrentImageData.
            return (SupremaError)RealScanSDK.RS_TakeCurrentImageData(_deviceHandle, timeout, ref imageData, ref width, ref height);
        }

        public SupremaError TakeCurrentImageDataEx(int timeout, FingerPosition fingerIndex, bool withLed, out IntPtr imageData, out int width, out int height)
        {
            imageData = IntPtr.Zero;
            width = 0;
            height = 0;

            return (SupremaError)RealScanSDK.RS_TakeCurrentImageDataEx(_deviceHandle, timeout, (int)GetSupremaFinger(fingerIndex), withLed, ref imageData, ref width, ref height);
        }

        public void Beep(BeepPattern beepPattern)
        {
            // None sends 0, Pattern1 sends 1 and Pattern2 sends 2.
            CheckForError(RealScanSDK.RS_Beep(_deviceHandle, (int)beepPattern));
        }

        public static string GetError(SupremaError errorCode)
        {
            // Starts empty and is filled by the native call through ref. The result is trimmed of
            // surrounding whitespace.
            var error = string.Empty;

            // A failed lookup goes through CheckForError and throws, so this method can throw
            // rather than return a message.
            CheckForError(RealScanSDK.RS_GetErrString((int)errorCode, ref error));

            return error.Trim();
        }

        private static void CheckForError(int error)
        {
            // Codes that the ErrorMessages table marks ignorable return silently. Every other code
            // becomes a plain Exception whose message comes from the same table, so callers cannot
            // tell failures apart by exception type.
            if (_errorMessages.IsIgnorable(error))
            {
                return;
            }

            throw new Exception(_errorMessages.GetError(error));
        }

        /// <summary>
        /// Gets the Suprema equivalent for the fingerIndex.
        /// </summary>
        /// <param name="fingerPosition">The finger index.</param>
        /// <returns>Equivalent SupremaFinger.</returns>
        public SupremaFinger GetSupremaFinger(FingerPosition fingerPosition)
        {
            // Rolled and plain positions share a code: RightThumb and PlainRightThumb both give
            // RightThumb (6). Any position not listed throws InvalidEnumArgumentException.
            return fingerPosition switch
            {
                FingerPosition.RightThumb => SupremaFinger.RightThumb,
                FingerPosition.RightIndex => SupremaFinger.RightIndex,
                FingerPosition.RightMiddle => SupremaFinger.RightMiddle,
                FingerPosition.RightRing => SupremaFinger.RightRing,
                FingerPosition.RightLittle => SupremaFinger.RightLittle,
                FingerPosition.LeftThumb => SupremaFinger.LeftThumb,
                FingerPosition.LeftIndex => SupremaFinger.LeftIndex,
                FingerPosition.LeftMiddle => SupremaFinger.LeftMiddle,
                FingerPosition.LeftRing => SupremaFinger.LeftRing,
                FingerPosition.LeftLittle => SupremaFinger.LeftLittle,
                FingerPosition.PlainLeftThumb => SupremaFinger.LeftThumb,
                FingerPosition.PlainLeftFour => SupremaFinger.LeftFour,
                FingerPosition.PlainRightFour => SupremaFinger.RightFour,
                FingerPosition.PlainRightThumb => SupremaFinger.RightThumb,
                FingerPosition.PlainBothThumbs => SupremaFinger.TwoThumb,
                FingerPosition.AllFingers => SupremaFinger.AllFingers,
                _ => throw new InvalidEnumArgumentException()
            };
        }

        /// <summary>
        /// Reads CaptureMode from the device on every access. Disabled, both palm modes and the two
        /// Ex modes fall to the default arm and throw; FlatTwoFingersEx (19), for example, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public SlapType SlapType { get
        {
            return CaptureMode switch
            {
                CaptureMode.FlatSingleFinger => SlapType.OneFinger,
                CaptureMode.RollFinger => SlapType.OneFingerRoll,
                CaptureMode.FlatTwoFingers => SlapType.TwoFingers,
                CaptureMode.FlatLeftFourFingers => SlapType.LeftFour,
                CaptureMode.FlatRightFourFingers => SlapType.RightFour,
                _ => throw new ArgumentOutOfRangeException()
            };
        }}
    }
}
