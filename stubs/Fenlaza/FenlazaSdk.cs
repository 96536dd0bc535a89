// Stand-in for the Fenlaza SDK commons (Fenlaza.Sdk.Commons) and the ISegLib native engine (ISegLib.dll),
// which no registry serves. The engine needs a vendor licence that cannot be checked here, so Init always
// refuses it (ISegLib_NOT_LICENSED) and every engine call made before a successful Init fails the same way;
// only the buffer/raw-image plumbing and the hardware id do real work.
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Fenlaza.ISegLib.Enums;
using Fenlaza.Sdk.Commons;

namespace Fenlaza.Sdk.Commons
{
    /// <summary>8-bit grayscale image, one byte per pixel.</summary>
    public class RawImage
    {
        public RawImage(byte[] data, int width, int height)
        {
            ImageData = data;
            Width = width;
            Height = height;
        }

        public byte[] ImageData { get; }
        public int Width { get; }
        public int Height { get; }
        public int DpiX { get; set; } = 500;
        public int DpiY { get; set; } = 500;
    }

    /// <summary>Pins a managed buffer so the engine can read or write it.</summary>
    public sealed class BufferWrapper : IDisposable
    {
        private GCHandle _handle;

        public BufferWrapper(byte[] data)
        {
            Data = data;
            _handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
        }

        public BufferWrapper(int size) : this(new byte[size]) { }

        public byte[] Data { get; }
        public int Size => Data.Length;
        public IntPtr Buffer => _handle.AddrOfPinnedObject();

        public void Dispose()
        {
            if (_handle.IsAllocated)
            {
                _handle.Free();
            }
        }
    }

    public interface IEngineExceptionInitializer
    {
    }

    public class IEngineException : Exception
    {
        public IEngineException(int errorCode, string message) : base(message) => ErrorCode = errorCode;

        public int ErrorCode { get; }

        public static void Check<T>(int errorCode) where T : IEngineExceptionInitializer
        {
            if (errorCode != 0)
            {
                throw new IEngineException(errorCode, Fenlaza.ISegLib.Native.GetErrorMessage(errorCode));
            }
        }
    }

    public class IEngineConnectorException : Exception
    {
        public IEngineConnectorException(string message) : base(message) { }
    }
}

namespace Fenlaza.ISegLib
{
    public class ISegLib
    {
        private byte[]? _license;

        public static ISegLib Instance { get; } = new ISegLib();

        internal static bool Initialized { get; private set; }

        public void SetLicenseContent(byte[] license) => _license = license;

        public void Init()
        {
            // No vendor licence can be validated by the stand-in: refused whatever was set.
            IEngineException.Check<IEngineExceptionInitializer>(Native.NotLicensed);
        }

        public void Terminate() => Initialized = false;

        public SegmentationResult SegmentFingerprints(RawImage image, int expectedFingersCount, int minFingersCount,
            int maxFingersCount, int maxRotation, SegmentationOptions options, int outWidth, int outHeight,
            int dpi, byte backgroundValue)
        {
            IEngineException.Check<IEngineExceptionInitializer>(Initialized ? 0 : Native.NotLicensed);
            return new SegmentationResult { Fingerprints = [], SegmentationFeedback = [] };
        }

        /// <summary>Hardware id of this machine (hash of the machine name and method).</summary>
        public static string GetHwid(ISegLibHwidMethod method)
        {
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes($"{Environment.MachineName}:{(int)method}"));
            return Convert.ToHexString(hash, 0, 16);
        }
    }

    internal static class Native
    {
        internal const int NotLicensed = -1001;

        internal static string GetErrorMessage(int code) => code == NotLicensed
            ? "ISegLib is not licensed."
            : $"ISegLib error {code}.";

        private static int Engine() => ISegLib.Initialized ? 0 : NotLicensed;

        internal static int ISegLib_GetImageIntensity(int width, int height, IntPtr image, out int intensity)
        {
            intensity = 0;
            return Engine();
        }

        internal static int ISegLib_RemoveBackgroundNoise(int width, int height, IntPtr image, int filterPower,
            int reserved, byte background, IntPtr result) => Engine();

        internal static int ISegLib_NFIQScore(int width, int height, int ppi, IntPtr image, out int score)
        {
            score = 0;
            return Engine();
        }

        internal static int ISegLib_NFIQ2Score(int width, int height, int ppi, IntPtr image, out int score)
        {
            score = 0;
            return Engine();
        }

        internal static int ISegLib_ConvertToRaw(IntPtr image, int size, int format, out int width, out int height,
            IntPtr raw, ref int rawSize)
        {
            width = height = 0;
            return Engine();
        }

        internal static int ISegLib_ConvertRawToImage(IntPtr raw, int width, int height, IntPtr image, int format,
            int rate, ref int imageSize) => Engine();

        internal static int ISegLib_GetImageQuality(int width, int height, int dpi, IntPtr image, out int quality)
        {
            quality = 0;
            return Engine();
        }

        internal static int ISegLib_GetImageQualityInfo(int width, int height, int dpi, IntPtr image, IntPtr result,
            ref int resultSize, out int activePixels)
        {
            activePixels = 0;
            return Engine();
        }

        internal static int ISegLib_GetPlacementScore(int width, int height, int dpi, IntPtr image, out int score)
        {
            score = 0;
            return Engine();
        }
    }
}
