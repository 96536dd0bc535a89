// Stand-in for the Integrated Biometrics IBScanUltimate SDK (IBScanUltimate.dll and its managed declarations),
// which no registry serves. It simulates one Kojak scanner: device 0 opens (raising INIT_PROGRESS 100), reports
// a product name and serial number, keeps overlays and window properties, and each capture started raises
// COMPLETE_ACQUISITION and RESULT_IMAGE_EX with a blank (white) frame of the size of the image type asked.
// Two images are combined side by side (the left hand's first image on the left).
using System.Runtime.InteropServices;
using System.Text;

namespace IBscanUltimate.DLL
{
    public delegate void IBSU_Callback(int deviceHandle, IntPtr pContext);
    public delegate void IBSU_CallbackDeviceCount(int detectedDevices, IntPtr pContext);
    public delegate void IBSU_CallbackInitProgress(int deviceIndex, IntPtr pContext, int progressValue);
    public delegate void IBSU_CallbackFingerCount(int deviceHandle, IntPtr pContext, IBSU_FingerCountState fingerCountState);
    public delegate void IBSU_CallbackFingerQuality(int deviceHandle, IntPtr pContext, IntPtr pQualityArray, int qualityArrayCount);
    public delegate void IBSU_CallbackTakingAcquisition(int deviceHandle, IntPtr pContext, IBSU_ImageType imageType);
    public delegate void IBSU_CallbackCompleteAcquisition(int deviceHandle, IntPtr pContext, IBSU_ImageType imageType);
    public delegate void IBSU_CallbackClearPlatenAtCapture(int deviceHandle, IntPtr pContext, IBSU_PlatenState platenState);
    public delegate void IBSU_CallbackResultImageEx(int deviceHandle, IntPtr pContext, int imageStatus, IBSU_ImageData image,
        IBSU_ImageType imageType, int detectedFingerCount, int segmentImageArrayCount, IntPtr pSegmentImageArray, IntPtr pSegmentPositionArray);
    public delegate void IBSU_CallbackKeyButtons(int deviceIndex, IntPtr pContext, int pressedKeyButtons);

    public enum IBSU_Events
    {
        DEVICE_COUNT, DEVICE_COMM_BREAK, TAKING_ACQUISITION, COMPLETE_ACQUISITION, FINGER_QUALITY, FINGER_COUNT,
        INIT_PROGRESS, CLEAR_PLATEN_AT_CAPTURE, RESULT_IMAGE_EX, PRESSED_KEY_BUTTONS
    }

    public enum IBSU_FingerCountState { FINGER_COUNT_OK, TOO_MANY_FINGERS, TOO_FEW_FINGERS, NON_FINGER }

    public enum IBSU_ImageType { TYPE_NONE, ROLL_SINGLE_FINGER, FLAT_SINGLE_FINGER, FLAT_TWO_FINGERS, FLAT_FOUR_FINGERS, FLAT_THREE_FINGERS }

    public enum IBSU_ImageResolution { RESOLUTION_500 = 500, RESOLUTION_1000 = 1000 }

    public enum IBSU_PlatenState { IS_CLEAR, HAS_FINGERS }

    public enum IBSU_ClientWindowPropertyId { BACKGROUND_COLOR, ROLL_GUIDE_LINE }

    public enum IBSU_CombineImageWhichHand { LEFT_HAND, RIGHT_HAND }

    public enum IBSU_BeepPattern { GENERIC, REPEAT }

    public struct IBSU_ImageData
    {
        public IntPtr Buffer;
        public uint Width;
        public uint Height;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IBSU_SegmentPosition
    {
        public short x1, y1, x2, y2, x3, y3, x4, y4;
    }

    public struct IBSU_DeviceDesc
    {
        public string serialNumber;
        public string productName;
        public string fwVersion;
    }

    public struct IBSU_SdkVersion
    {
        public string Product;
        public string File;
    }

    public static class IBSU
    {
        public const int STATUS_OK = 0, ERR_INVALID_PARAM_VALUE = -1, ERR_DEVICE_NOT_FOUND = -2, ERR_DEVICE_NOT_OPENED = -3,
            ERR_CAPTURE_STILL_RUNNING = -4, ERR_CAPTURE_NOT_RUNNING = -5, ERR_INVALID_OVERLAY = -6;
        private const int DeviceHandle = 1;

        private static readonly object Sync = new();
        private static readonly Dictionary<IBSU_Events, (Delegate Callback, IntPtr Context)> Callbacks = [];
        private static readonly HashSet<int> Overlays = [];
        private static readonly Dictionary<IBSU_ClientWindowPropertyId, string> WindowProperties = [];
        private static bool _open, _capturing;
        private static int _nextOverlay = 1;

        public static uint LedMask { get; private set; }

        /// <summary>
        /// The count is always 1, whether or not a scanner is attached, while the SDK reports the
        /// devices it actually finds.
        /// </summary>
        public static int IBSU_GetDeviceCount(ref int deviceCount)
        {
            deviceCount = 1;
            return STATUS_OK;
        }

        public static int IBSU_GetDeviceDescription(int deviceIndex, ref IBSU_DeviceDesc deviceDesc)
        {
            if (deviceIndex != 0) return ERR_DEVICE_NOT_FOUND;
            deviceDesc = new IBSU_DeviceDesc { productName = "KOJAK", serialNumber = "IB-SIM-00000001", fwVersion = "0.0" };
            return STATUS_OK;
        }

        public static int IBSU_GetSDKVersion(ref IBSU_SdkVersion version)
        {
            version = new IBSU_SdkVersion { Product = "0.0 (simulated)", File = "0.0" };
            return STATUS_OK;
        }

        public static int IBSU_OpenDevice(int deviceIndex, ref int deviceHandle)
        {
            if (deviceIndex != 0) return ERR_DEVICE_NOT_FOUND;
            _open = true;
            deviceHandle = DeviceHandle;
            // DEVICE_COUNT and INIT_PROGRESS are each raised once, on the caller's thread.
            // Progress goes straight to 100 instead of rising in steps as the SDK reports it while
            // the device initializes.
            Raise<IBSU_CallbackDeviceCount>(IBSU_Events.DEVICE_COUNT, (c, ctx) => c(1, ctx));
            Raise<IBSU_CallbackInitProgress>(IBSU_Events.INIT_PROGRESS, (c, ctx) => c(deviceIndex, ctx, 100));
            return STATUS_OK;
        }

        public static int IBSU_CloseAllDevice()
        {
            _open = _capturing = false;
            return STATUS_OK;
        }

        public static int IBSU_RegisterCallbacks(int deviceHandle, IBSU_Events events, Delegate callback, IntPtr pContext)
        {
            lock (Sync) Callbacks[events] = (callback, pContext);
            return STATUS_OK;
        }

        public static int IBSU_ReleaseCallbacks(int deviceHandle, IBSU_Events events)
        {
            lock (Sync) Callbacks.Remove(events);
            return STATUS_OK;
        }

        /// <summary>
        /// The window handle and rectangle are only checked, not used, so nothing is drawn here.
        /// The SDK renders the live image into that window.
        /// </summary>
        public static int IBSU_CreateClientWindow(int deviceHandle, IntPtr hWindow, uint left, uint top, uint right, uint bottom) =>
            right < left || bottom < top ? ERR_INVALID_PARAM_VALUE : Check(deviceHandle);

        public static int IBSU_SetClientWindowProperty(int deviceHandle, IBSU_ClientWindowPropertyId propertyId, string propertyValue)
        {
            lock (Sync) WindowProperties[propertyId] = propertyValue;
            return Check(deviceHandle);
        }

        public static int IBSU_RedrawClientWindow(int deviceHandle) => Check(deviceHandle);

        /// <summary>
        /// The corner points, line width and colour are ignored and only a handle is issued, where
        /// the SDK draws the quadrangle over the client window.
        /// </summary>
        public static int IBSU_AddOverlayQuadrangle(int deviceHandle, ref int overlayHandle, int x1, int y1, int x2, int y2,
            int x3, int y3, int x4, int y4, int width, uint color)
        {
            var error = Check(deviceHandle);
            if (error != STATUS_OK) return error;
            lock (Sync)
            {
                overlayHandle = _nextOverlay++;
                Overlays.Add(overlayHandle);
            }
            return STATUS_OK;
        }

        public static int IBSU_RemoveOverlay(int deviceHandle, int overlayHandle)
        {
            lock (Sync) return Overlays.Remove(overlayHandle) ? Check(deviceHandle) : ERR_INVALID_OVERLAY;
        }

        /// <summary>
        /// The resolution and capture options are ignored. The capture completes about 200 ms later
        /// with no finger on the platen, where the SDK waits for fingers and reports their count
        /// and quality along the way.
        /// </summary>
        public static int IBSU_BeginCaptureImage(int deviceHandle, IBSU_ImageType imageType, IBSU_ImageResolution resolution, uint captureOptions)
        {
            var error = Check(deviceHandle);
            if (error != STATUS_OK) return error;
            if (imageType == IBSU_ImageType.TYPE_NONE) return ERR_INVALID_PARAM_VALUE;
            if (_capturing) return ERR_CAPTURE_STILL_RUNNING;
            _capturing = true;
            Task.Run(() =>
            {
                Thread.Sleep(200);
                if (!_capturing) return;
                _capturing = false;
                var (width, height) = imageType switch
                {
                    IBSU_ImageType.FLAT_FOUR_FINGERS or IBSU_ImageType.FLAT_THREE_FINGERS => (1600u, 1500u),
                    IBSU_ImageType.FLAT_TWO_FINGERS => (800u, 750u),
                    _ => (400u, 500u)
                };
                var image = new IBSU_ImageData { Width = width, Height = height, Buffer = Blank((int)(width * height)) };
                try
                {
                    Raise<IBSU_CallbackCompleteAcquisition>(IBSU_Events.COMPLETE_ACQUISITION, (c, ctx) => c(DeviceHandle, ctx, imageType));
                    // No fingers or segments are reported (counts 0, null arrays), where the SDK
                    // delivers multi-finger captures with one segment image and position per
                    // finger.
                    Raise<IBSU_CallbackResultImageEx>(IBSU_Events.RESULT_IMAGE_EX,
                        (c, ctx) => c(DeviceHandle, ctx, STATUS_OK, image, imageType, 0, 0, IntPtr.Zero, IntPtr.Zero));
                }
                finally
                {
                    Marshal.FreeHGlobal(image.Buffer);
                }
            });
            return STATUS_OK;
        }

        public static int IBSU_CancelCaptureImage(int deviceHandle)
        {
            var error = Check(deviceHandle);
            if (error != STATUS_OK) return error;
            if (!_capturing) return ERR_CAPTURE_NOT_RUNNING;
            _capturing = false;
            return STATUS_OK;
        }

        /// <summary>Puts two images side by side; the output buffer is the SDK's (freed at the next combine).</summary>
        public static int IBSU_CombineImage(IBSU_ImageData inImage1, IBSU_ImageData inImage2, IBSU_CombineImageWhichHand whichHand, ref IBSU_ImageData outImage)
        {
            if (inImage1.Buffer == IntPtr.Zero || inImage2.Buffer == IntPtr.Zero) return ERR_INVALID_PARAM_VALUE;
            var (left, right) = whichHand == IBSU_CombineImageWhichHand.LEFT_HAND ? (inImage2, inImage1) : (inImage1, inImage2);
            var width = left.Width + right.Width;
            var height = Math.Max(left.Height, right.Height);
            var pixels = new byte[width * height];
            Array.Fill(pixels, (byte)255);
            foreach (var (part, offset) in new[] { (left, 0u), (right, left.Width) })
            {
                for (var row = 0; row < part.Height; row++)
                {
                    Marshal.Copy(part.Buffer + (int)(row * part.Width), pixels, (int)(row * width + offset), (int)part.Width);
                }
            }
            lock (Sync)
            {
                if (_combined != IntPtr.Zero) Marshal.FreeHGlobal(_combined);
                _combined = Marshal.AllocHGlobal(pixels.Length);
                Marshal.Copy(pixels, 0, _combined, pixels.Length);
                outImage = new IBSU_ImageData { Buffer = _combined, Width = width, Height = height };
            }
            return STATUS_OK;
        }

        private static IntPtr _combined;

        public static int IBSU_SetBeeper(int deviceHandle, IBSU_BeepPattern beepPattern, uint soundTone, uint duration, uint reserved1, uint reserved2) =>
            soundTone > 2 ? ERR_INVALID_PARAM_VALUE : Check(deviceHandle);

        public static int IBSU_SetLEDs(int deviceHandle, uint activeLEDs)
        {
            var error = Check(deviceHandle);
            if (error == STATUS_OK) LedMask = activeLEDs;
            return error;
        }

        public static int IBSU_GetErrorString(int errorCode, StringBuilder errorString)
        {
            errorString.Clear().Append(errorCode switch
            {
                STATUS_OK => "Success",
                ERR_INVALID_PARAM_VALUE => "Invalid parameter value",
                ERR_DEVICE_NOT_FOUND => "Device not found",
                ERR_DEVICE_NOT_OPENED => "Device not opened",
                ERR_CAPTURE_STILL_RUNNING => "Capture is still running",
                ERR_CAPTURE_NOT_RUNNING => "Capture is not running",
                ERR_INVALID_OVERLAY => "Invalid overlay handle",
                _ => $"Unknown status {errorCode}"
            });
            return STATUS_OK;
        }

        private static int Check(int deviceHandle) => _open && deviceHandle == DeviceHandle ? STATUS_OK : ERR_DEVICE_NOT_OPENED;

        private static void Raise<T>(IBSU_Events events, Action<T, IntPtr> invoke) where T : Delegate
        {
            (Delegate Callback, IntPtr Context) entry;
            lock (Sync)
            {
                if (!Callbacks.TryGetValue(events, out entry)) return;
            }
            if (entry.Callback is T callback) invoke(callback, entry.Context);
        }

        private static IntPtr Blank(int size)
        {
            var pixels = new byte[size];
            Array.Fill(pixels, (byte)255);
            var buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(pixels, 0, buffer, size);
            return buffer;
        }
    }
}
