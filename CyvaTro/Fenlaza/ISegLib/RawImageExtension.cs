using Fenlaza.ISegLib.Enums;
using Fenlaza.Sdk.Commons;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Fenlaza.ISegLib
{
    public static class RawImageExtension
    {
        #region Fields

        /// <summary>
        /// Thrown by the quality and placement methods, because they pass a single resolution to
        /// the engine.
        /// </summary>
        internal const string ERROR_MESSAGE_DPI = "Image DpiX and DpiY must be equal.";

        #endregion Fields

        #region Public Methods

        /// <summary>
        /// Extracts intensity information from an image. This value is calculated as the
        /// average intensity of all pixels.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>average intensity</returns>
        public static int GetImageIntensity(this RawImage image)
        {
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_GetImageIntensity(
                    image.Width,
                    image.Height,
                    imageBuffer.Buffer,
                    out int result
                ));

                return result;
            }
        }

        /// <summary>
        /// Takes an raw image representing a fingerprint print as input and modifies it by removing background noise
        /// and replacing it with the user preferred color.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="filterPower">Controls how aggressiveness is the algorithm of removing
        /// the background noise and isolating the foreground fingerprint image. Higher number implies
        /// more aggressive approach. Values should be between in [-3,3] range.
        /// If you are unsure, it is recommended to use value of 0.</param>
        /// <param name="bcgValue">Defines the background color for the resulting image. If you are unsure, it is
        /// recommended to use value of 0x0. Any number in a range [0, 255] can be used,
        /// 0 (zero) represents black color, 255 represents white color, and numbers
        /// in between represents desired shade of gray.</param>
        /// <returns>result image</returns>
        public static RawImage RemoveBackgroundNoise(this RawImage image, int filterPower, byte bcgValue)
        {
            // The result holds one byte per pixel: a 400 x 500 image needs a 200,000-byte buffer.
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            using (var resultBuffer = new BufferWrapper(image.Width * image.Height))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_RemoveBackgroundNoise(
                    image.Width,
                    image.Height,
                    imageBuffer.Buffer,
                    filterPower,
                    0,
                    bcgValue,
                    resultBuffer.Buffer
                ));

                return new RawImage(resultBuffer.Data, image.Width, image.Height);
            }
        }

        /// <summary>
        /// Computes NFIQ score for specified fingerprint image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result NFIQ score</returns>
        public static int GetNFIQScore(this RawImage image)
        {
            // The engine is always told 500 ppi here. The image's own DpiX and DpiY are not
            // passed.
            int defaultPpi = 500;
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_NFIQScore(
                    image.Width,
                    image.Height,
                    defaultPpi,
                    imageBuffer.Buffer,
                    out int nfiqScore
                ));

                return nfiqScore;
            }
        }

        /// <summary>
        /// Computes NFIQ2 score for specified fingerprint image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result NFIQ2 score</returns>
        public static int GetNFIQ2Score(this RawImage image)
        {
            // The engine is always told 500 ppi here. The image's own DpiX and DpiY are not
            // passed.
            int defaultPpi = 500;
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_NFIQ2Score(
                    image.Width,
                    image.Height,
                    defaultPpi,
                    imageBuffer.Buffer,
                    out int nfiq2Score
                ));

                return nfiq2Score;
            }
        }

        /// <summary>
        /// Converts Image to RawImage
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result image</returns>
        public static RawImage ConvertImageToRaw(Image image)
        {
            // The image is first saved as BMP bytes, and the engine is told to decode them as BMP.
            var serializedImage = SerializeImage(image);
            return ConvertImageToRaw(serializedImage, ISegLibImageFormat.Bmp);
        }

        /// <summary>
        /// Converts Image to RawImage
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="format">Format of the image.</param>
        /// <returns>result image</returns>
        public static RawImage ConvertImageToRaw(byte[] image, ISegLibImageFormat format)
        {
            using (var inputBuffer = new BufferWrapper(image))
            {
                // This is a two-call protocol. The first call, with a zero pointer, only reports
                // the needed size in resultSize.
                int resultSize = 0;
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_ConvertToRaw(
                    inputBuffer.Buffer,
                    inputBuffer.Size,
                    (int)format,
                    out int width,
                    out int height,
                    IntPtr.Zero,
                    ref resultSize
                ));

                // The second call fills a buffer of the reported size. The width and height kept
                // are the ones from this call.
                using (var outputBuffer = new BufferWrapper(resultSize))
                {
                    IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_ConvertToRaw(
                        inputBuffer.Buffer,
                        inputBuffer.Size,
                        (int)format,
                        out width,
                        out height,
                        outputBuffer.Buffer,
                        ref resultSize
                    ));

                    return new RawImage(outputBuffer.Data, width, height);
                }
            }
        }

        /// <summary>
        /// Converts RawImage to Image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result image</returns>
        public static Image ConvertRawToImage(this RawImage image)
        {
            // The MemoryStream is left open, because a GDI+ Bitmap needs its source stream for as
            // long as the bitmap lives.
            return new Bitmap(new MemoryStream(ConvertRawToImage(image, ISegLibImageFormat.Bmp)));
        }

        /// <summary>
        /// Converts RawImage to Image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="format">Format of the image.</param>
        /// <returns>result image</returns>
        public static byte[] ConvertRawToImage(this RawImage image, ISegLibImageFormat format)
        {
            return ConvertRawToImage(image, format, 1);
        }

        /// <summary>
        /// Converts RawImage to Image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="format">Format of the image.</param>
        /// <param name="rate">compression ratio (0,1] 1 = no compression</param>
        /// <returns>result image</returns>
        public static byte[] ConvertRawToImage(this RawImage image, ISegLibImageFormat format, int rate)
        {
            // The buffer is sized for an uncompressed 8-bit grey BMP of this image. The engine
            // gets the capacity through bufferSize.
            int bufferSize = GrayBmpLength(image.Width, image.Height);
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            using (var outputBuffer = new BufferWrapper(bufferSize))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_ConvertRawToImage(
                    imageBuffer.Buffer,
                    image.Width,
                    image.Height,
                    outputBuffer.Buffer,
                    (int)format,
                    rate,
                    ref bufferSize
                ));

                // On return, bufferSize holds the bytes the engine wrote, and only those are
                // returned.
                return outputBuffer.Data.Take(bufferSize).ToArray();
            }
        }

        /// <summary>
        /// Computes quality of fingerprint image.
        /// Quality is returned as an integer number in range from 0 to 100.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result quality</returns>
        /// <exception cref="IEngineConnectorException">Image DpiX and DpiY must be equal.</exception>
        public static int GetImageQuality(this RawImage image)
        {
            // Only one resolution is passed to the engine, so unequal DpiX and DpiY are rejected
            // before any native call.
            if (image.DpiX != image.DpiY)
            {
                throw new IEngineConnectorException(ERROR_MESSAGE_DPI);
            }

            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_GetImageQuality(
                    image.Width,
                    image.Height,
                    image.DpiX,
                    imageBuffer.Buffer,
                    out int result
                ));

                return result;
            }
        }

        /// <summary>
        /// Computes quality of fingerprint image and creates pattern of quality.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="activePixelsCount">Number of active pixels.</param>
        /// <returns>result image</returns>
        /// <exception cref="IEngineConnectorException">Image DpiX and DpiY must be equal.</exception>
        public static Image GetImageQualityInfo(this RawImage image, out int activePixelsCount)
        {
            if (image.DpiX != image.DpiY)
            {
                throw new IEngineConnectorException(ERROR_MESSAGE_DPI);
            }

            int width = image.Width;
            int height = image.Height;
            // The first call, with a zero pointer, only reports the needed result size in
            // bufferSize.
            int bufferSize = 0;
            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_GetImageQualityInfo(
                    width,
                    height,
                    image.DpiX,
                    imageBuffer.Buffer,
                    IntPtr.Zero,
                    ref bufferSize,
                    out activePixelsCount
                ));

                using (var resultImageBuffer = new BufferWrapper(bufferSize))
                {
                    // DpiY here equals the DpiX of the first call, because the check above made
                    // them equal.
                    IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_GetImageQualityInfo(
                        width,
                        height,
                        image.DpiY,
                        imageBuffer.Buffer,
                        resultImageBuffer.Buffer,
                        ref bufferSize,
                        out activePixelsCount
                    ));

                    // The MemoryStream is left open, because the Bitmap reads from it for as long
                    // as it lives.
                    return new Bitmap(new MemoryStream(resultImageBuffer.Data));
                }
            }
        }

        /// <summary>
        /// Compute score of placement of fingerprint image.
        /// It is checked if fingerprint is in correct orientation in image.
        /// Score is returned in the range from 0 to 100.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>result score</returns>
        public static int GetPlacementScore(this RawImage image)
        {
            // Only one resolution is passed to the engine, so unequal DpiX and DpiY are rejected.
            if (image.DpiX != image.DpiY)
            {
                throw new IEngineConnectorException(ERROR_MESSAGE_DPI);
            }

            using (var imageBuffer = new BufferWrapper(image.ImageData))
            {
                IEngineException.Check<IEngineExceptionInitializer>(Native.ISegLib_GetPlacementScore(
                    image.Width,
                    image.Height,
                    image.DpiX,
                    imageBuffer.Buffer,
                    out int result
                ));

                return result;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Produces the BMP bytes that ConvertImageToRaw passes to the engine as BMP.
        /// </summary>
        private static byte[] SerializeImage(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Bmp);
                return ms.GetBuffer();
            }
        }

        /// <summary>
        /// Gives the file size of an 8-bit grey BMP with the given width and height.
        /// </summary>
        private static int GrayBmpLength(int width, int height)
        {
            // BMP rows are padded to a multiple of 4 bytes, and width & 3 is width mod 4.
            int padding = width & 3;
            if (padding != 0)
            {
                padding = 4 - padding;
            }

            // 1078 is the 54 header bytes plus a 256-entry, 4-byte palette. For example, width 401
            // pads to 404, so 300 rows give 1078 + 121,200 = 122,278 bytes.
            return 1078 + (width + padding) * height;
        }

        private static int ColorBmpLength(int width, int height)
        {
            int padding = (width * 3) & 3;
            if (padding != 0)
            {
                padding = 4 - padding;
            }

            return 54 + ((3 * width) + padding) * height;
        }

        #endregion Private Methods
    }
}
