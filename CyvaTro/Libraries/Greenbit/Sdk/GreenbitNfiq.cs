/*
 * Declares native entry points for three fingerprint libraries: two image-quality scorers and a
 * segmentation library. Callers pass raw image bytes with their width and height, and native code
 * writes results back through out and ref parameters. The int return values are passed back
 * unchanged for callers to check. The second quality library exposes Load and Unload entry points
 * alongside its scoring call. Several segmentor getters take no image at all, so they can only
 * report state held inside the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.Greenbit.Sdk
{
    public static class GreenbitNfiq
    {
        /// <summary>
        /// Quality comes back through the out parameter. MinutiaInfo is passed by ref, so its fixed
        /// 1000-slot array is marshaled into native code and back again.
        /// </summary>
        [DllImport("GBNFIQ.dll", EntryPoint = "GBNFIQ_GetImageQuality")]
        public static extern int GetImageQuality(byte[] imageData, int imageWidth, int imageHeight, out int imageQuality, ref MinutiaInfo minutiaeInfo);
        /// <summary>
        /// The version arrives as four separate bytes, one per out parameter, rather than as a
        /// string.
        /// </summary>
        [DllImport("GBNFIQ.dll", EntryPoint = "GBNFIQ_GetVersion")]
        public static extern void GetVersion(out byte versionField1, out byte versionField2, out byte versionField3, out byte versionField4);

        /// <summary>
        /// Pack = 1 lays out four ints and then a double, so each entry takes 16 + 8 = 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Minutia
        {
            public int x;
            public int y;
            public int direction;
            public int type;
            public double reliability;
        }

        /// <summary>
        /// The inline array takes 1000 × 24 = 24000 bytes, so MinutiaeNumber sits at offset 24000
        /// and the struct totals 24004 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MinutiaInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public Minutia[] MinutiaeList;
            public int MinutiaeNumber;
        }
    }

    /// <summary>
    /// Unlike the first quality library, dimensions and quality here are unsigned.
    /// </summary>
    public static class GreenbitNfiq2
    {
        private const string DllName = "GBNFIQ2.dll";
        [DllImport(DllName, EntryPoint = "GBNFIQ2_Load")]
        public static extern int Load();
        [DllImport(DllName, EntryPoint = "GBNFIQ2_GetImageQuality")]
        public static extern int GetImageQuality(byte[] rawImage, uint imageWidth, uint imageHeight, out uint imageQuality);
        [DllImport(DllName, EntryPoint = "GBNFIQ2_Unload")]
        public static extern int Unload();
    }

    public static class GreenbitSegmentor
    {
        private const string DllName = "GBFINIMG.dll";
        /// <summary>
        /// The marshaler only passes a raw pointer and a size here; the caller owns the memory and
        /// must keep it valid while native code may use it.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GBFINIMG_SetRotationBuffer1000DPI")] public static extern void SetRotationBuffer1000DPI(IntPtr rotationBuffer, uint rotationBufferSize);
        [DllImport(DllName, EntryPoint = "GBFINIMG_Slap4_MissingFingers")] public static extern void SetMissingFingers(Libraries.Greenbit.Enums.MissingFingers missingFingerMask);
        /// <summary>
        /// The [In, Out] arrays are copied in and back, so native writes land in the caller's
        /// elements. The caller allocates the temp buffer, and the external info count is passed
        /// separately from the array.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GBFINIMG_ProcessImage")]
        public static extern int ProcessImage(byte[] rawImage, uint inputSizeX, uint inputSizeY, Libraries.Greenbit.Enums.ImageTypes inputImageType, Libraries.Greenbit.Enums.SegmentationOptions segmentationOptions,
            [In, Out] Libraries.Greenbit.Structs.SegmentImageDescriptor[] segmentImageList, uint segmentImageSizeX, uint segmentImageSizeY, out uint detectedSegmentImageNumber, out uint detectionFailureDiagnostic,
            [In, Out] Libraries.Greenbit.Structs.SegmentImageExternalInfo[] externalInfoList, uint externalInfoListSize, IntPtr tempBuffer, uint tempBufferSize);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetFingerprintCounter")] public static extern int GetFingerprintCounter();
        /// <summary>
        /// No image input is taken, so the result reflects whatever the library last processed.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GBFINIMG_CheckFingerRotation180Degree")] public static extern void CheckFingerRotation180Degree(out int probability, out byte patternDiagnostic);
        [DllImport(DllName, EntryPoint = "GBFINIMG_SetInternalParameterValue")] public static extern void SetInternalParameterValue(int parameterType, int parameterValue);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetLicenseInfo")] public static extern void GetLicenseInfo(ref Libraries.Greenbit.Structs.LicenseUsbScannerCheck scannerBasedLicense);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetMissingDeltaNumber")] public static extern int GetMissingDeltaNumber(int segmentIndex, out int missingDeltaNumber, out uint missingDeltaMask);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetRolledFingerprintTopCornerFillingPercent")]
        public static extern int GetRolledFingerprintTopCornerFillingPercent(out int leftTopCornerFillingPercent, out int rightTopCornerFillingPercent);
        /// <summary>
        /// Each bounding box is returned in left, right, top, bottom order, followed by a
        /// completeness value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetFullFingerMedialProximalJointBoundingBox")]
        public static extern int GetFullFingerMedialProximalJointBoundingBox(int fingerIndex,
            out int medialJointBoundingBoxL, out int medialJointBoundingBoxR, out int medialJointBoundingBoxT, out int medialJointBoundingBoxB, out int medialJointCompleteness,
            out int proximalJointBoundingBoxL, out int proximalJointBoundingBoxR, out int proximalJointBoundingBoxT, out int proximalJointBoundingBoxB, out int proximalJointCompleteness);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetPalmPrintInterdigitalAreaBoundingBox")]
        public static extern int GetPalmPrintInterdigitalAreaBoundingBox(out int boundingBoxL, out int boundingBoxR, out int boundingBoxT, out int boundingBoxB, out int completeness, out int quality);
        [DllImport(DllName, EntryPoint = "GBFINIMG_GetUpperPalmFingerPhalangesBoundingBox")]
        public static extern int GetUpperPalmFingerPhalangesBoundingBox(out int boundingBoxL, out int boundingBoxR, out int boundingBoxT, out int boundingBoxB, out int completeness, out int quality);
    }
}
