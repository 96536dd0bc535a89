/*
 * Wraps the static IBScanUltimate calls around a single device handle kept in _deviceHandle:
 * Initialize opens device index 0 and stores its handle, most other methods pass that handle to
 * the SDK, and CloseAllDevices drops it again. Initialize has to run first, since until then the
 * handle is zero and device calls go out with zero. Every SDK result except the close call and the
 * error-text lookup goes through CheckForError, which throws InvalidOperationException for
 * negative codes and lets positive warnings through. Static helpers translate ImageType values and
 * error codes for other classes.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Libraries.IntegratedBiometrics.Enums;
using IBscanUltimate.DLL;

namespace CyvaTro.Libraries.IntegratedBiometrics.Sdk;

/// <summary>
/// Thin wrapper around IBScanUltimate (first device only).
/// </summary>
public class IntegratedBiometricsSdk
{
    /// <summary>
    /// Zero means no open device; IsInitialized reads exactly this.
    /// </summary>
    private int _deviceHandle;

    public bool IsInitialized => _deviceHandle != 0;

    /// <summary>
    /// Opens the first attached device.
    /// </summary>
    /// <returns>false when no device is attached.</returns>
    public bool Initialize()
    {
        // A repeat call neither reopens nor counts devices again, so the first handle is kept.
        if (IsInitialized)
        {
            return true;
        }

        var count = 0;
        CheckForError(IBSU.IBSU_GetDeviceCount(ref count));
        // No device attached: the handle stays zero and IsInitialized stays false.
        if (count == 0)
        {
            return false;
        }

        var handle = 0;
        // Index 0 is hard-coded, so with several scanners attached only the first is opened; the
        // handle is stored only after the call returned without throwing, so a failed open leaves
        // it zero.
        CheckForError(IBSU.IBSU_OpenDevice(0, ref handle));
        _deviceHandle = handle;
        return true;
    }

    /// <summary>
    /// Reads the description of index 0, the same device Initialize opens; it goes by index, not by
    /// the stored handle.
    /// </summary>
    public string GetDeviceType() => GetDeviceDescription(0).productName;

    public IBSU_DeviceDesc GetDeviceDescription(int deviceIndex)
    {
        var description = new IBSU_DeviceDesc();
        CheckForError(IBSU.IBSU_GetDeviceDescription(deviceIndex, ref description));
        return description;
    }

    public IBSU_SdkVersion GetVersion()
    {
        var version = new IBSU_SdkVersion();
        CheckForError(IBSU.IBSU_GetSDKVersion(ref version));
        return version;
    }

    /// <summary>
    /// The delegate is handed to native code, so the caller must keep it referenced while it stays
    /// registered, or the garbage collector may reclaim it while the SDK still calls it.
    /// </summary>
    public void RegisterCallback(IBSU_Events events, Delegate callback, IntPtr context)
    {
        CheckForError(IBSU.IBSU_RegisterCallbacks(_deviceHandle, events, callback, context));
    }

    public void ReleaseCallback(IBSU_Events events)
    {
        CheckForError(IBSU.IBSU_ReleaseCallbacks(_deviceHandle, events));
    }

    public void SetWindowProperty(IBSU_ClientWindowPropertyId propertyId, string value)
    {
        CheckForError(IBSU.IBSU_SetClientWindowProperty(_deviceHandle, propertyId, value));
    }

    public void SetWindowProperty(IBSU_ClientWindowPropertyId propertyId, bool value)
    {
        // The SDK takes window properties as strings, so true is sent as "TRUE" and false as
        // "FALSE".
        SetWindowProperty(propertyId, value ? "TRUE" : "FALSE");
    }

    public void CreateClientWindow(IntPtr windowHandle, Rectangle rectangle)
    {
        // Right and Bottom go in as coordinates, not width and height; negative coordinates would
        // wrap to large unsigned values through the uint casts.
        CheckForError(IBSU.IBSU_CreateClientWindow(_deviceHandle, windowHandle,
            (uint)rectangle.Left, (uint)rectangle.Top, (uint)rectangle.Right, (uint)rectangle.Bottom));
    }

    public void RedrawClientWindow()
    {
        CheckForError(IBSU.IBSU_RedrawClientWindow(_deviceHandle));
    }

    /// <summary>
    /// Starts a capture.
    /// </summary>
    /// <param name="imageType">What to capture.</param>
    /// <param name="captureOptions">IBScanUltimate capture option flags (1 auto contrast, 2 auto capture).</param>
    public void Start(ImageType imageType, uint captureOptions)
    {
        // The resolution is fixed at RESOLUTION_500; captureOptions goes through unchanged.
        CheckForError(IBSU.IBSU_BeginCaptureImage(_deviceHandle, GetImageType(imageType),
            IBSU_ImageResolution.RESOLUTION_500, captureOptions));
    }

    public void CancelCapture()
    {
        CheckForError(IBSU.IBSU_CancelCaptureImage(_deviceHandle));
    }

    public void CloseAllDevices()
    {
        // The result of this call is not checked, so closing never throws, and the handle is
        // cleared so a later Initialize opens the device again.
        IBSU.IBSU_CloseAllDevice();
        _deviceHandle = 0;
    }

    public void SetBeeper(IBSU_BeepPattern pattern, uint tone, uint duration)
    {
        CheckForError(IBSU.IBSU_SetBeeper(_deviceHandle, pattern, tone, duration, 0, 0));
    }

    public void SetLeds(uint ledMask)
    {
        CheckForError(IBSU.IBSU_SetLEDs(_deviceHandle, ledMask));
    }

    public int AddOverlayQuadrangle(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4, int width, Color color)
    {
        var overlayHandle = 0;
        // The colour goes in Win32 COLORREF form 0x00BBGGRR: Color.Green (R 0, G 128, B 0) becomes
        // 0x00008000; the handle returned is the one RemoveOverlay takes.
        CheckForError(IBSU.IBSU_AddOverlayQuadrangle(_deviceHandle, ref overlayHandle, x1, y1, x2, y2, x3, y3, x4, y4,
            width, (uint)ColorTranslator.ToWin32(color)));
        return overlayHandle;
    }

    public void RemoveOverlay(int overlayHandle)
    {
        CheckForError(IBSU.IBSU_RemoveOverlay(_deviceHandle, overlayHandle));
    }

    /// <summary>
    /// The boxes of the fingers the scanner segmented, in the finger order of the slap.
    /// </summary>
    public FingerprintSegment[] GetSegments(FingerPosition fingerPosition, IntPtr segmentPositions, IntPtr segmentImages, int count)
    {
        // segmentPositions points at count native IBSU_SegmentPosition structures laid back to
        // back; structure i is read at byte offset size * i.
        var segments = new FingerprintSegment[count];
        var size = Marshal.SizeOf<IBSU_SegmentPosition>();
        for (var i = 0; i < count; i++)
        {
            var position = Marshal.PtrToStructure<IBSU_SegmentPosition>(segmentPositions + size * i);
            // The four corners of a possibly tilted quadrangle shrink to their axis-aligned
            // bounding box: corners (10,5), (50,8), (48,90), (8,88) give left 8, top 5, right 50,
            // bottom 90.
            var left = Math.Min(Math.Min(position.x1, position.x2), Math.Min(position.x3, position.x4));
            var top = Math.Min(Math.Min(position.y1, position.y2), Math.Min(position.y3, position.y4));
            var right = Math.Max(Math.Max(position.x1, position.x2), Math.Max(position.x3, position.x4));
            var bottom = Math.Max(Math.Max(position.y1, position.y2), Math.Max(position.y3, position.y4));
            // Box i is named by FingerName.GetFingerPosition(fingerPosition, i), so the SDK's
            // segment order decides which finger each box is given to.
            segments[i] = new FingerprintSegment
            {
                Position = FingerName.GetFingerPosition(fingerPosition, i),
                Rectangle = Rectangle.FromLTRB(left, top, right, bottom)
            };
        }

        return segments;
    }

    /// <summary>
    /// Joins the index/middle and ring/little images of one hand into a four-finger slap.
    /// </summary>
    public IBSU_ImageData CombineImage(Side side, IBSU_ImageData first, IBSU_ImageData second)
    {
        var combined = new IBSU_ImageData();
        // Any side other than Left is treated as the right hand; first and second go to the SDK in
        // that order.
        var hand = side == Side.Left ? IBSU_CombineImageWhichHand.LEFT_HAND : IBSU_CombineImageWhichHand.RIGHT_HAND;
        CheckForError(IBSU.IBSU_CombineImage(first, second, hand, ref combined));
        return combined;
    }

    /// <summary>
    /// ImageType.None and any value not listed map to TYPE_NONE.
    /// </summary>
    public static IBSU_ImageType GetImageType(ImageType imageType) => imageType switch
    {
        ImageType.RolledSingleFinger => IBSU_ImageType.ROLL_SINGLE_FINGER,
        ImageType.FlatSingleFinger => IBSU_ImageType.FLAT_SINGLE_FINGER,
        ImageType.FlatTwoFingers => IBSU_ImageType.FLAT_TWO_FINGERS,
        ImageType.FlatThreeFingers => IBSU_ImageType.FLAT_THREE_FINGERS,
        ImageType.FlatFourFingers => IBSU_ImageType.FLAT_FOUR_FINGERS,
        _ => IBSU_ImageType.TYPE_NONE
    };

    public static string GetErrorString(int errorCode)
    {
        // The SDK writes into a buffer of 256 characters capacity; its return code is not checked,
        // so this never throws and cannot recurse through CheckForError.
        var text = new StringBuilder(256);
        IBSU.IBSU_GetErrorString(errorCode, text);
        return text.ToString();
    }

    private static void CheckForError(int errorCode)
    {
        // Negative codes are errors, positive ones warnings.
        if (errorCode < 0)
        {
            // The message is only the SDK's text, so the numeric code does not travel with the
            // exception.
            throw new InvalidOperationException(GetErrorString(errorCode));
        }
    }
}
