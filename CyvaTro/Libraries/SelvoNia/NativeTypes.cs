// Marshalling classes of the i3 LiveScan library interop (see NativeMethods.cs); each holds the fields the managed
// wrapper reads or writes, in the library's sequential layout.
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.SelvoNia;

/// <summary>
/// Sequential layout makes field order the native byte order, so inserting, removing or reordering
/// a field shifts every later offset. Here Size, Result and Canceled each take four bytes, because
/// I4 enums and Bool both marshal as 32-bit values, so the class spans 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NativeAcquireResult
{
    /// <summary>
    /// NativeCalibrateResult and NativeDeviceOpenResult begin with the same three fields in the
    /// same order, so all three classes share one 12-byte shape.
    /// </summary>
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    /// <summary>
    /// UnmanagedType.Bool is the 32-bit Win32 BOOL, where any nonzero value reads as true.
    /// Marshalling it as a one-byte type instead would change the size of the class.
    /// </summary>
    [MarshalAs(UnmanagedType.Bool)]
    public bool Canceled;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeCalibrateResult
{
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Canceled;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeDeviceOpenResult
{
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Canceled;
}

/// <summary>
/// The I4 marshalling pins the enum to four bytes whatever its underlying type is, so this class is
/// exactly four bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NativeButtonDownEventArgs
{
    [MarshalAs(UnmanagedType.I4)]
    public ButtonType ButtonType;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeButtonUpEventArgs
{
    [MarshalAs(UnmanagedType.I4)]
    public ButtonType ButtonType;
    /// <summary>
    /// Duration follows ButtonType directly, giving an 8-byte block with Duration at offset 4.
    /// </summary>
    public int Duration;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeCalibrationData
{
    [MarshalAs(UnmanagedType.I4)]
    public CalibrationDataReason Reason;
    /// <summary>
    /// CalibrationData is a raw pointer that carries no length of its own, so CalibrationDataLength
    /// is the only field that says how many bytes lie behind it.
    /// </summary>
    public IntPtr CalibrationData;
    public int CalibrationDataLength;
    [MarshalAs(UnmanagedType.Bool)]
    public bool SaveFailed;
    /// <summary>
    /// LPStr marshals a null-terminated ANSI string pointer, and the text is copied into a managed
    /// string when native memory is read into this class.
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string ErrorMessage;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeCaptureEndEventArgs
{
    public IntPtr BitmapHandle;
    public IntPtr Data;
    public int Width;
    public int Height;
    public int Resolution;
    /// <summary>
    /// A class with sequential layout used as a field is laid out inline here rather than as a
    /// pointer. The initializer keeps it non-null, so the outer object always has a nested block to
    /// marshal.
    /// </summary>
    public NativeSegmentationData SegmentationData = new();
    [MarshalAs(UnmanagedType.I4)]
    public SchemaState SchemaState;
    public int SchemaResetDelay;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeClearPlatenEventArgs
{
    [MarshalAs(UnmanagedType.Bool)]
    public bool Cancel;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeDetectedEdge
{
    [MarshalAs(UnmanagedType.I4)]
    public FrameEdge FrameEdge;
    public int TopOrLeftMost;
    public int BottomOrRightMost;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeDeviceInformation
{
    /// <summary>
    /// On a 64-bit process Handle and each of the four LPStr fields are 8-byte pointers, so the
    /// string fields occupy offsets 8 through 39.
    /// </summary>
    public IntPtr Handle;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Make;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Model;
    [MarshalAs(UnmanagedType.LPStr)]
    public string SerialNumber;
    [MarshalAs(UnmanagedType.LPStr)]
    public string ManufactureDate;
    [MarshalAs(UnmanagedType.I4)]
    public LiveScanType LiveScanType;
    [MarshalAs(UnmanagedType.Bool)]
    public bool SupportedOnPlatform;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeFileInformation
{
    public int Size;
    [MarshalAs(UnmanagedType.LPStr)]
    public string LiveScanApiFile;
    [MarshalAs(UnmanagedType.LPStr)]
    public string LiveScanApiVersion;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CameraApiFile;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CameraApiVersion;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CameraDriverFile;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CameraDriverVersion;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeFirmwareInformationEx
{
    public int Size;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CameraVersionName;
    public int DataStoreVersion;
    [MarshalAs(UnmanagedType.Bool)]
    public bool ReconnectionRequiredToUpdateFirmware;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeFirmwareVersionInformation
{
    public IntPtr Handle;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Version;
    public int VersionNumber;
    [MarshalAs(UnmanagedType.Bool)]
    public bool IsInstalled;
    [MarshalAs(UnmanagedType.Bool)]
    public bool IsMostRecent;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeFrameAvailableEventArgs
{
    public IntPtr BitmapHandle;
    public IntPtr Data;
    public int Width;
    public int Height;
    public int Resolution;
    public int FrameTime;
    public int ProcessingTime;
    /// <summary>
    /// SegmentationData is embedded inline, so every field after it, from SchemaState onward, sits
    /// past the whole nested block and moves if that block changes size.
    /// </summary>
    public NativeSegmentationData SegmentationData = new();
    [MarshalAs(UnmanagedType.I4)]
    public SchemaState SchemaState;
    [MarshalAs(UnmanagedType.I4)]
    public DataPresent DataPresent;
    [MarshalAs(UnmanagedType.Bool)]
    public bool EnoughRollData;
    public int RollStart;
    public int RollCurrent;
    public int RollCanCaptureAt;
    [MarshalAs(UnmanagedType.I4)]
    public RollDirection RollDirection;
    public int StillTime;
    public int StillTimeRequired;
    /// <summary>
    /// InteriorPointX and InteriorPointY are separate pointers that share InteriorPointCount. A
    /// count of 5 therefore means five entries behind each pointer, and the ExteriorPoint fields
    /// follow the same pattern.
    /// </summary>
    public int InteriorPointCount;
    public IntPtr InteriorPointX;
    public IntPtr InteriorPointY;
    public int ExteriorPointCount;
    public IntPtr ExteriorPointX;
    public IntPtr ExteriorPointY;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Trigger;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Cancel;
}

/// <summary>
/// Float fields marshal as 4-byte single-precision values, so all eight fields are four bytes wide
/// and the class spans 32 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NativeFrameRateResult
{
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Canceled;
    [MarshalAs(UnmanagedType.I4)]
    public FrameRateTestType TestType;
    public int FrameCount;
    public float ElapsedTime;
    public float Rate;
    public float RecommendedMinimum;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeHidTriggerConnectedChangeEventArgs
{
    public IntPtr Handle;
    public int VendorId;
    public int ProductId;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeHidTriggerDataArgs
{
    [MarshalAs(UnmanagedType.I4)]
    public HidTriggerState State;
    public IntPtr Data;
    public int Length;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeImageInformation
{
    public int Size;
    /// <summary>
    /// On a 64-bit process the IntPtr is aligned to 8 bytes, so four bytes of padding fall after
    /// Size and Handle starts at offset 8. On a 32-bit process it starts at offset 4.
    /// </summary>
    public IntPtr Handle;
    public int Width;
    public int Height;
    public int Resolution;
    public int StandardType;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeProcessImageParams
{
    public int Size;
    public IntPtr imageData;
    public int ImageWidth;
    public int ImageHeight;
    /// <summary>
    /// ImageStride is carried separately from ImageWidth, so a row's length in memory can be
    /// described independently of the pixel width.
    /// </summary>
    public int ImageStride;
    public int Resolution;
    [MarshalAs(UnmanagedType.Bool)]
    public bool IsDownsampled;
    [MarshalAs(UnmanagedType.I4)]
    public ExtendedPrintType ExtendedPrintType;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Segment;
    [MarshalAs(UnmanagedType.I4)]
    public HandType SegmentationSpecifiedHand;
    [MarshalAs(UnmanagedType.I4)]
    public FingerType SegmentationLeftFinger;
    [MarshalAs(UnmanagedType.I4)]
    public FingerType SegmentationRightFinger;
    /// <summary>
    /// NativeMissingFingers is embedded inline in the same way as SegmentationData. It is
    /// initialized so the block is never null when the parameters are marshalled.
    /// </summary>
    public LiveScanExternals.NativeMissingFingers MissingFingers = new();
    [MarshalAs(UnmanagedType.Bool)]
    public bool PerformUpsideDownDetection;
    [MarshalAs(UnmanagedType.Bool)]
    public bool CalculateNfiq;
    [MarshalAs(UnmanagedType.Bool)]
    public bool ExtractPrintImages;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeProcessImageResult
{
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    public NativeSegmentationData SegmentationData = new();
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeProcessingTestResult
{
    public int Size;
    [MarshalAs(UnmanagedType.I4)]
    public ResultCode Result;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Canceled;
    /// <summary>
    /// Each timing is a 4-byte float, and the Bool flags that follow are four bytes each, so the
    /// class has no padding on either pointer size.
    /// </summary>
    public float Type14FrameTime;
    public float Type14ProcessingTime;
    public float Type14ProcessingTimeCumulative;
    public float Type14HaloTime;
    public float Type14HaloTimeCumulative;
    public float Type14NfiqTime;
    public float Type14NfiqTimeCumulative;
    public float Type14HaloNfiqTime;
    public float Type14HaloNfiqTimeCumulative;
    public float Type14RecommendedMinimum;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Type14MeetsMinimum;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Type14MeetsMinimumHalo;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Type14MeetsMinimumNfiq;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Type14MeetsMinimumHaloNfiq;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeRecalculateRegionParams
{
    public int Size;
    public IntPtr ImageData;
    public int ImageWidth;
    public int ImageHeight;
    public int ImageStride;
    public int ImageResolution;
    public int RegionLeft;
    public int RegionTop;
    public int RegionWidth;
    public int RegionHeight;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeRecalculateRegionResult
{
    public int Size;
    /// <summary>
    /// On a 64-bit process PrintBitmapHandle starts at offset 8 after four bytes of padding, and
    /// Quality follows at offset 16.
    /// </summary>
    public IntPtr PrintBitmapHandle;
    public int Quality;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeReconnectionFailedEventArgs
{
    [MarshalAs(UnmanagedType.Bool)]
    public bool Disconnected;
    [MarshalAs(UnmanagedType.LPStr)]
    public string ErrorMessage;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeRollRestartEventArgs
{
    /// <summary>
    /// Marshalling depends only on field order and type, not on the field name, so resartType fills
    /// the first four bytes whatever it is called.
    /// </summary>
    [MarshalAs(UnmanagedType.I4)]
    public RollRestartType resartType;
    [MarshalAs(UnmanagedType.Bool)]
    public bool IsManualTrigger;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Cancel;
}

/// <summary>
/// On a 64-bit process the five 4-byte fields fill offsets 0 to 19. Padding then aligns
/// DetectedPrints to offset 24 and DetectedEdges to offset 40, and the block ends at 52, rounded up
/// to 56. On a 32-bit process all ten fields are four bytes, giving 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NativeSegmentationData
{
    [MarshalAs(UnmanagedType.Bool)]
    public bool SegmentationPerformed;
    [MarshalAs(UnmanagedType.I4)]
    public HandType DetectedHand;
    public int DetectedOrientation;
    [MarshalAs(UnmanagedType.Bool)]
    public bool QualityCalculated;
    public int DetectedPrintCount;
    /// <summary>
    /// The pointer alone carries no length, so a reader needs DetectedPrintCount and
    /// DetectedPrintSize beside it. The same pairing applies to DetectedEdges.
    /// </summary>
    public IntPtr DetectedPrints;
    public int DetectedPrintSize;
    public int DetectedEdgeCount;
    public IntPtr DetectedEdges;
    public int DetectedEdgeSize;
}

/// <summary>
/// On a 64-bit process the handle takes 8 bytes and the seven ints run to offset 36. Four bytes of
/// padding then put RegionX at 40 and RegionY at 48, for 56 bytes in total. On a 32-bit process the
/// class is 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class NativeSegmentedPrint
{
    public IntPtr PrintBitmapHandle;
    public int Left;
    public int Top;
    public int Width;
    public int Height;
    [MarshalAs(UnmanagedType.I4)]
    public FingerType FingerType;
    [MarshalAs(UnmanagedType.I4)]
    public ImageQuality ImageQuality;
    /// <summary>
    /// RegionX and RegionY share RegionCount, in the same way as the interior and exterior point
    /// pointers of NativeFrameAvailableEventArgs.
    /// </summary>
    public int RegionCount;
    public IntPtr RegionX;
    public IntPtr RegionY;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeStatusChangeEventArgs
{
    /// <summary>
    /// Status and PreviousStatus use the same enum and the same 4-byte marshalling, so the class is
    /// eight bytes with the new value first.
    /// </summary>
    [MarshalAs(UnmanagedType.I4)]
    public DeviceStatus Status;
    [MarshalAs(UnmanagedType.I4)]
    public DeviceStatus PreviousStatus;
}

[StructLayout(LayoutKind.Sequential)]
internal class NativeWarmedUpStateChangeEventArgs
{
    [MarshalAs(UnmanagedType.I4)]
    public WarmedUpState State;
    [MarshalAs(UnmanagedType.I4)]
    public WarmedUpState PreviousState;
}
