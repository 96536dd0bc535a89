/*
 * Turns integer status codes from the Suprema SDK into user-facing text and sorts them for the
 * capture workflow. GetError casts the raw code to SupremaError and switches to a localized
 * resource string, a fixed English string, or a fallback that embeds the raw number. SUCCESS maps
 * to null. IsRetryable flags roll-capture faults and poor quality as worth another attempt, and
 * IsIgnorable lets callers pass over success and two overlay or command codes. The exception
 * overloads and GetDiagnostics do nothing specific to Suprema and return null, false or an empty
 * array.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Properties;
using CyvaTro.Libraries.Suprema.Enums;

namespace CyvaTro.Libraries.Suprema.Services;

public class ErrorMessages : IErrorMessages
{
    /// <summary>
    /// Only SUCCESS yields null, so a non-null result can always be shown as a message.
    /// </summary>
    public string? GetError(int error)
    {
        // The cast accepts any int, even one that no SupremaError member names, which is why the
        // switch needs its discard arm.
        var code = (SupremaError)error;

        // Codes with a translation read from Resources, and the rest use fixed English text. A
        // value no member matches, for example 12345 if no member has that value, reaches the last
        // arm and yields "Suprema returned an unknown error: 12345".
        return code switch
        {
            SupremaError.SUCCESS => null,
            SupremaError.SDK_UNINITIALIZED => Resources.SdkNotInitialized,
            SupremaError.SDK_ALREADY_INITIALIZED => Resources.SdkAlreadyInitialized,
            SupremaError.INSUFFICIENT_HARDWARE => Resources.InsufficientHardware,
            SupremaError.INVALID_PARAM => $"Invalid Parameter",
            SupremaError.MEM_FULL => Resources.MemoryFull,
            SupremaError.CANNOT_OPEN_FILE => $"Cannot Open File",
            SupremaError.CANNOT_READ_FILE => $"Cannot Read File",
            SupremaError.CANNOT_WRITE_FILE => $"Cannot Write File",
            SupremaError.NO_DEVICE => Resources.DeviceNotFound,
            SupremaError.INVALID_HANDLE => Resources.PleasePlugIn,
            SupremaError.INVALID_DEVICE_INDEX => $"Invalid Device Index",
            SupremaError.CANNOT_INIT_DEVICE => Resources.CannotInitDevice,
            SupremaError.UNSUPPORTED_DEVICE => $"Unsupported Device",
            SupremaError.CANNOT_GET_USB_DEVICE => $"Cannot Get USB Device",
            SupremaError.DEVICE_ALREADY_INITIALIZED => $"Device Already Initialized",
            SupremaError.CANNOT_OPEN_DEVICE => $"Cannot Open Device",
            SupremaError.CANNOT_WRITE_USB => Resources.CannotWriteUSB,
            SupremaError.WRITE_USB_TIMEOUT => "Write USB Timeout",
            SupremaError.CANNOT_READ_USB => "Cannot Read USB",
            SupremaError.READ_USB_TIMEOUT => "Read USB Timeout",
            SupremaError.INVALID_CAMERA_MODE => "Invalid Camera Mode",
            SupremaError.UNSUPPORTED_WAV_FORMAT => "Unsupported WAV Format",
            SupremaError.UNSUPPORTED_COMMAND => "Unsupported Command",
            SupremaError.SENSOR_DIRTY => Resources.DirtyPlatent,
            SupremaError.LIFT_FINGERS => Resources.LiftFingers,
            SupremaError.TOO_STRONG_LIGHT => Resources.TooStrongLight,
            SupremaError.BAD_COMMUNICATION => Resources.BadCommunications,
            SupremaError.INVALID_DEVICE_CONNECTION => $"Invalid Device Connection",
            SupremaError.INVALID_CAPTURE_MODE => Resources.CaptureModeNotSupported,
            SupremaError.CAPTURE_DISABLED => Resources.CaptureModeDisabled,
            SupremaError.CAPTURE_TIMEOUT => Resources.CaptureTimeout,
            SupremaError.CAPTURE_ABORTED => "Capture Aborted",
            SupremaError.CAPTURE_CAMERA => "Capture Camera",
            SupremaError.CAPTURE_NO_PREVIEW => "No Preview",
            SupremaError.ROLL_PART_LIFT=> Resources.RollLifted,
            SupremaError.ROLL_DIRTY => Resources.RollDirty,
            SupremaError.ROLL_TOO_FAST => Resources.RollTooFast,
            SupremaError.ROLL_SHIFTED => Resources.RollShifted,
            SupremaError.ROLL_DRY => Resources.RollSmudged,
            SupremaError.ROLL_WRONG_DIR => Resources.RollWrongDirection,
            SupremaError.CAPTURE_IS_RUNNING => Resources.CaptureIsRunning,
            SupremaError.CAPTURE_IS_NOT_RUNNING => Resources.CaptureIsNotRunning,
            SupremaError.ROLL_TOO_SHORT => Resources.RollWider,
            SupremaError.CANNOT_SEGMENT => Resources.SegmentFailed,
            SupremaError.CANNOT_GET_QUALITY => Resources.CannotGetQuality,
            SupremaError.SEGMENT_FEWER_FINGER => Resources.SegmentFindFingers,
            SupremaError.SEGMENT_WRONG_HAND => Resources.SegmentWrongHand,
            SupremaError.CANNOT_EXTRACT_TEMPLATE => Resources.ExtractionFailed,
            SupremaError.NO_MATCH => $"No Match",
            SupremaError.ROLL_NO_FINGER => Resources.RollNoFinger,
            SupremaError.CAPTURE_FINGERS_MOVING => Resources.FingersMoving,
            SupremaError.CAPTURE_NOTENOUGH_FINGERS => Resources.NotEnoughFingers,
            SupremaError.CAPTURE_TOOSMALL_AREA => Resources.CaptureTooSmallArea,
            SupremaError.CAPTURE_TOOWEAK_PRINT => Resources.TooWeakPrint,
            SupremaError.CAPTURE_TOOSTRONG_PRINT => Resources.TooStrongPrint,
            SupremaError.CAPTURE_TOOMUCH_PRESSURE => Resources.TooMuchPressure,
            SupremaError.TOO_POOR_QUALITY => Resources.TooPoorQuality,
            SupremaError.CAPTURE_NOTENOUGH_FRAMES => "Not Enough Frames",
            SupremaError.CANNOT_SET_VIEW_WINDOW => "Cannot Set View Window",
            SupremaError.NO_MORE_OVERLAY => "No More Overlay",
            SupremaError.INVALID_OVERLAY_HANDLE => "Invalid Overlay Handle",
            SupremaError.CANNOT_SHOW_OVERLAY => "Cannot Show Overlay",
            SupremaError.CANNOT_SHOW_PREVIEW => "Cannot show preview",
            SupremaError.CANNOT_SET_KEYPAD_CALLBACK => "Cannot set keypad callback",
            SupremaError.CANNOT_MAKE_LCD_DATA => $"The function cannot make LCD data since the output buffer is not prepared.",
            SupremaError.INVALID_LCD_DATA => "Making LCD data is succeeded, but the output will not be proper to display.",
            _ => $"Suprema returned an unknown error: {error}"
        };
    }

    /// <summary>
    /// Every exception yields null, the same value the int overload returns for SUCCESS.
    /// </summary>
    public string? GetError(Exception e)
    {
        return null;
    }

    /// <summary>
    /// No diagnostics exist for any code, so the result is an empty array, never null.
    /// </summary>
    public string[] GetDiagnostics(int errorCode)
    {
        return [];
    }

    /// <summary>
    /// Returns true only for part lift, dirty, too fast, dry, wrong direction and too short rolls,
    /// and for TOO_POOR_QUALITY. ROLL_SHIFTED, ROLL_NO_FINGER and placement codes such as
    /// CAPTURE_FINGERS_MOVING all return false.
    /// </summary>
    public bool IsRetryable(int error)
    {
        return (SupremaError)error switch
        {
            SupremaError.ROLL_PART_LIFT or SupremaError.ROLL_DIRTY or SupremaError.ROLL_TOO_FAST
                or SupremaError.ROLL_DRY or SupremaError.ROLL_WRONG_DIR or SupremaError.ROLL_TOO_SHORT or SupremaError.TOO_POOR_QUALITY => true,
            _ => false
        };
    }

    /// <summary>
    /// Every exception counts as not retryable.
    /// </summary>
    public bool IsRetryable(Exception e)
    {
        return false;
    }

    /// <summary>
    /// True for SUCCESS as well as INVALID_OVERLAY_HANDLE and UNSUPPORTED_COMMAND, so a true result
    /// does not by itself mean an error occurred.
    /// </summary>
    public bool IsIgnorable(int error)
    {
        var code = (SupremaError)error;

        return code == SupremaError.SUCCESS
            || code == SupremaError.INVALID_OVERLAY_HANDLE
            || code == SupremaError.UNSUPPORTED_COMMAND;
    }
}
