// Stand-in for the Suprema RealScan SDK (RealScanSDK.dll and its managed declarations), which no registry serves.
// It simulates one RealScan device: the SDK reports one device, device 0 opens with handle 1 and reports a
// serial number, settings are kept as set, and each capture returns a blank (white) frame of the size of the
// capture mode set (delivered to the capture callback when a capture is started with auto capture on).
using System.Runtime.InteropServices;
using System.Text;

namespace RsSdk
{
    public delegate void RSKeypadCallback(int deviceHandle, uint keyCode);

    public delegate void CaptureDataCallback(int deviceHandle, int errorCode, IntPtr imageData, int imageWidth, int imageHeight);

    public delegate void RSPreviewDataCallback(int deviceHandle, int errorCode, IntPtr imageData, int imageWidth, int imageHeight);

    public struct RSDeviceInfo
    {
        public byte[] productName;
        public byte[] deviceID;
    }

    public struct RSSDKInfo
    {
        public byte[] version;
    }

    public struct RSRect
    {
        public int x;
        public int y;
        public int right;
        public int bottom;
    }

    public struct RSPoint
    {
        public int x;
        public int y;
    }

    public struct RSOverlayQuadrangle
    {
        public RSPoint[] pos;
        public ulong color;
        public int width;
    }

    public struct RSOverlayLine
    {
        public RSPoint startPos;
        public RSPoint endPos;
        public ulong color;
        public int width;
    }

    public struct RSOverlayText
    {
        public RSPoint pos;
        public byte[] text;
        public int fontSize;
        public byte[] fontName;
        public ulong color;
    }

    public static class RealScanSDK
    {
        private const int Success = 0, SdkUninitialized = -10, InvalidParam = -13, NoDevice = -100, InvalidHandle = -102,
            CaptureIsRunning = -212, CaptureIsNotRunning = -213, InvalidOverlayHandle = -302;
        private const int DeviceHandle = 1;
        private const string SerialNumber = "RS-SIM-00000001";

        private static readonly object Sync = new();
        private static readonly HashSet<int> Overlays = [];
        private static bool _sdkInitialized, _deviceOpen, _capturing;
        private static int _nextOverlay = 1, _captureMode, _flatSensitivity, _manualContrast, _preProcessing, _reductionLevel;
        private static int _rollDirection, _rollMode, _rollProfile;
        private static bool _autoCalibrate, _autoContrast, _advancedContrast, _contrast, _noiseReduction;
        private static CaptureDataCallback? _captureCallback;

        /// <summary>
        /// The configuration file and option are ignored, and one device is always reported in
        /// sdkDetailInfo whatever is attached.
        /// </summary>
        public static int RS_InitSDK(byte[] configFile, int option, ref int sdkDetailInfo)
        {
            _sdkInitialized = true;
            sdkDetailInfo = 1; // bit[0]: one RealScan 10 attached
            return Success;
        }

        public static int RS_InitDevice(int deviceIndex, ref int deviceHandle)
        {
            if (!_sdkInitialized) return SdkUninitialized;
            if (deviceIndex != 0) return NoDevice;
            _deviceOpen = true;
            deviceHandle = DeviceHandle;
            return Success;
        }

        public static int RS_ExitDevice(int deviceHandle)
        {
            var error = Check(deviceHandle);
            _deviceOpen = _capturing = false;
            return error;
        }

        public static int RS_ExitAllDevices()
        {
            _deviceOpen = _capturing = false;
            return Success;
        }

        public static void RS_FreeImageData(IntPtr imageData) => Marshal.FreeHGlobal(imageData);

        public static int RS_Calibrate(int deviceHandle) => Check(deviceHandle);

        public static int RS_SelfTest(int deviceHandle, int test) => Check(deviceHandle);

        public static int RS_SetSegRotateOption(bool isRotating) => _sdkInitialized ? Success : SdkUninitialized;

        public static int RS_GetDeviceInfo(int deviceHandle, ref RSDeviceInfo deviceInfo)
        {
            deviceInfo.productName = Encoding.ASCII.GetBytes("RealScan 10\0");
            deviceInfo.deviceID = Encoding.ASCII.GetBytes(SerialNumber + "\0");
            return Check(deviceHandle);
        }

        public static int RS_GetSDKInfo(ref RSSDKInfo sdkInfo)
        {
            sdkInfo.version = Encoding.ASCII.GetBytes("0.0 (simulated)\0");
            return Success;
        }

        public static int RS_GetImageSize(int deviceHandle, ref int width, ref int height)
        {
            (width, height) = FrameSize;
            return Check(deviceHandle);
        }

        public static int RS_SetActiveKey(int deviceHandle, byte keyMask) => Check(deviceHandle);

        public static int RS_GetKeyStatus(int deviceHandle, ref int keyStatus)
        {
            keyStatus = 0;
            return Check(deviceHandle);
        }

        /// <summary>
        /// The keypad callback is dropped, so no key press is ever reported and RS_GetKeyStatus
        /// always gives 0, unlike the SDK, which calls it when a scanner key is pressed.
        /// </summary>
        public static int RS_RegisterKeypadCallback(int deviceHandle, RSKeypadCallback? callback) => Check(deviceHandle);

        public static int RS_RegisterCaptureDataCallback(int deviceHandle, CaptureDataCallback? callback)
        {
            _captureCallback = callback;
            return Check(deviceHandle);
        }

        /// <summary>
        /// The preview callback is dropped as well, so no preview frames arrive during a capture,
        /// unlike the SDK.
        /// </summary>
        public static int RS_RegisterPreviewCallback(int deviceHandle, RSPreviewDataCallback? callback) => Check(deviceHandle);

        /// <summary>
        /// The window and rectangle are ignored, so nothing is drawn, and overlays added below only
        /// get a handle. The SDK renders the live image and its overlays into this window.
        /// </summary>
        public static int RS_SetViewWindow(int deviceHandle, IntPtr windowHandle, RSRect rect, bool autoContrast) => Check(deviceHandle);

        public static int RS_StopViewWindow(int deviceHandle) => Check(deviceHandle);

        public static int RS_ShowOverlay(int overlayHandle, bool show)
        {
            lock (Sync) return Overlays.Contains(overlayHandle) ? Success : InvalidOverlayHandle;
        }

        public static int RS_ShowAllOverlay(int deviceHandle, bool show) => Check(deviceHandle);

        public static int RS_RemoveOverlay(int overlayHandle)
        {
            lock (Sync) return Overlays.Remove(overlayHandle) ? Success : InvalidOverlayHandle;
        }

        public static int RS_RemoveAllOverlay(int deviceHandle)
        {
            lock (Sync) Overlays.Clear();
            return Check(deviceHandle);
        }

        public static int RS_AddOverlayQuadrangle(int deviceHandle, ref RSOverlayQuadrangle quadrangle, ref int overlayHandle) =>
            AddOverlay(deviceHandle, quadrangle.pos?.Length == 4, ref overlayHandle);

        public static int RS_AddOverlayLine(int deviceHandle, ref RSOverlayLine line, ref int overlayHandle) =>
            AddOverlay(deviceHandle, true, ref overlayHandle);

        public static int RS_AddOverlayText(int deviceHandle, ref RSOverlayText text, ref int overlayHandle) =>
            AddOverlay(deviceHandle, text.text != null, ref overlayHandle);

        public static int RS_GetCaptureMode(int deviceHandle, ref int captureMode, ref int flatSensitivity)
        {
            captureMode = _captureMode;
            flatSensitivity = _flatSensitivity;
            return Check(deviceHandle);
        }

        public static int RS_SetCaptureMode(int deviceHandle, int captureMode, int flatSensitivity, bool modeLed)
        {
            _captureMode = captureMode;
            _flatSensitivity = flatSensitivity;
            return Check(deviceHandle);
        }

        public static int RS_GetAutomaticCalibrate(int deviceHandle, ref bool value) => Get(deviceHandle, _autoCalibrate, ref value);
        public static int RS_SetAutomaticCalibrate(int deviceHandle, bool value) => Set(deviceHandle, value, ref _autoCalibrate);
        public static int RS_GetAutomaticContrast(int deviceHandle, ref bool value) => Get(deviceHandle, _autoContrast, ref value);
        public static int RS_SetAutomaticContrast(int deviceHandle, bool value) => Set(deviceHandle, value, ref _autoContrast);
        public static int RS_GetAdvancedContrastEnhancement(int deviceHandle, ref bool value) => Get(deviceHandle, _advancedContrast, ref value);
        public static int RS_SetAdvancedContrastEnhancement(int deviceHandle, bool value) => Set(deviceHandle, value, ref _advancedContrast);
        public static int RS_GetManualContrast(int deviceHandle, ref int value) => Get(deviceHandle, _manualContrast, ref value);
        public static int RS_SetManualContrast(int deviceHandle, int value) => Set(deviceHandle, value, ref _manualContrast);
        public static int RS_GetPreProcessing(int deviceHandle, ref int value) => Get(deviceHandle, _preProcessing, ref value);
        public static int RS_SetPreProcessing(int deviceHandle, int value) => Set(deviceHandle, value, ref _preProcessing);

        public static int RS_GetPostProcessing(int deviceHandle, ref bool contrast, ref bool noiseReduction)
        {
            contrast = _contrast;
            noiseReduction = _noiseReduction;
            return Check(deviceHandle);
        }

        public static int RS_SetPostProcessing(int deviceHandle, bool contrast, bool noiseReduction)
        {
            _contrast = contrast;
            _noiseReduction = noiseReduction;
            return Check(deviceHandle);
        }

        public static int RS_GetPostProcessingEx(int deviceHandle, ref bool contrast, ref bool noiseReduction, ref int level)
        {
            level = _reductionLevel;
            return RS_GetPostProcessing(deviceHandle, ref contrast, ref noiseReduction);
        }

        public static int RS_SetPostProcessingEx(int deviceHandle, bool contrast, bool noiseReduction, int level)
        {
            _reductionLevel = level;
            return RS_SetPostProcessing(deviceHandle, contrast, noiseReduction);
        }

        /// <summary>
        /// LED, beep, calibrate and self-test calls only validate the handle and have no effect,
        /// unlike the SDK, which drives the scanner.
        /// </summary>
        public static int RS_SetFingerLED(int deviceHandle, int finger, int color) => Check(deviceHandle);

        public static int RS_SetModeLED(int deviceHandle, int ledIndex, bool isOn) => Check(deviceHandle);

        public static int RS_SetRollFingerOption(int deviceHandle, int direction, int mode, int profile)
        {
            (_rollDirection, _rollMode, _rollProfile) = (direction, mode, profile);
            return Check(deviceHandle);
        }

        public static int RS_GetRollFingerOption(int deviceHandle, ref int direction, ref int mode, ref int profile)
        {
            (direction, mode, profile) = (_rollDirection, _rollMode, _rollProfile);
            return Check(deviceHandle);
        }

        public static int RS_SetMinimumFinger(int deviceHandle, int minimum) =>
            minimum < 0 ? InvalidParam : Check(deviceHandle);

        /// <summary>
        /// The timeout is ignored. An auto capture completes about 200 ms later with no finger
        /// present, where the SDK waits for a finger.
        /// </summary>
        public static int RS_StartCapture(int deviceHandle, bool autoCapture, int timeout)
        {
            var error = Check(deviceHandle);
            if (error != Success) return error;
            if (_capturing) return CaptureIsRunning;
            _capturing = true;
            var callback = _captureCallback;
            if (autoCapture && callback != null)
            {
                Task.Run(() =>
                {
                    Thread.Sleep(200);
                    if (!_capturing) return;
                    _capturing = false;
                    var (width, height) = FrameSize;
                    var frame = BlankFrame(width, height);
                    try { callback(DeviceHandle, Success, frame, width, height); }
                    finally { Marshal.FreeHGlobal(frame); }
                });
            }
            return Success;
        }

        public static int RS_AbortCapture(int deviceHandle)
        {
            var error = Check(deviceHandle);
            if (error != Success) return error;
            if (!_capturing) return CaptureIsNotRunning;
            _capturing = false;
            return Success;
        }

        /// <summary>
        /// The timeout is ignored and a frame is returned at once, where the SDK waits for the
        /// capture to finish or the timeout to pass.
        /// </summary>
        public static int RS_TakeImageData(int deviceHandle, int timeout, ref IntPtr imageData, ref int width, ref int height) =>
            Take(deviceHandle, ref imageData, ref width, ref height);

        public static int RS_TakeCurrentImageData(int deviceHandle, int timeout, ref IntPtr imageData, ref int width, ref int height) =>
            Take(deviceHandle, ref imageData, ref width, ref height);

        /// <summary>
        /// The finger and LED arguments are ignored too.
        /// </summary>
        public static int RS_TakeImageDataEx(int deviceHandle, int timeout, int finger, bool withLed, ref IntPtr imageData, ref int width, ref int height) =>
            Take(deviceHandle, ref imageData, ref width, ref height);

        public static int RS_TakeCurrentImageDataEx(int deviceHandle, int timeout, int finger, bool withLed, ref IntPtr imageData, ref int width, ref int height) =>
            Take(deviceHandle, ref imageData, ref width, ref height);

        public static int RS_Beep(int deviceHandle, int pattern) => Check(deviceHandle);

        /// <summary>
        /// Every code gets the same generic text built from its number, where the SDK returns a
        /// message describing the error.
        /// </summary>
        public static int RS_GetErrString(int errorCode, ref string errorString)
        {
            errorString = $"RealScan error {errorCode}";
            return Success;
        }

        private static int Check(int deviceHandle) =>
            !_sdkInitialized ? SdkUninitialized : _deviceOpen && deviceHandle == DeviceHandle ? Success : InvalidHandle;

        private static int Get<T>(int deviceHandle, T field, ref T value)
        {
            value = field;
            return Check(deviceHandle);
        }

        private static int Set<T>(int deviceHandle, T value, ref T field)
        {
            field = value;
            return Check(deviceHandle);
        }

        private static int AddOverlay(int deviceHandle, bool valid, ref int overlayHandle)
        {
            var error = Check(deviceHandle);
            if (error != Success) return error;
            if (!valid) return InvalidParam;
            lock (Sync)
            {
                overlayHandle = _nextOverlay++;
                Overlays.Add(overlayHandle);
            }
            return Success;
        }

        private static int Take(int deviceHandle, ref IntPtr imageData, ref int width, ref int height)
        {
            var error = Check(deviceHandle);
            if (error != Success) return error;
            _capturing = false;
            (width, height) = FrameSize;
            imageData = BlankFrame(width, height);
            return Success;
        }

        // Roll and single-finger modes (1, 2, 18) give an 800x750 frame; two/four-finger slaps and palms 1600x1500.
        private static (int Width, int Height) FrameSize => _captureMode is 1 or 2 or 18 ? (800, 750) : (1600, 1500);

        private static IntPtr BlankFrame(int width, int height)
        {
            var frame = Marshal.AllocHGlobal(width * height);
            var white = new byte[width * height];
            Array.Fill(white, (byte)255);
            Marshal.Copy(white, 0, frame, white.Length);
            return frame;
        }
    }
}
