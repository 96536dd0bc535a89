/*
 * Converts between GDI+ bitmaps, raw 8-bit grayscale buffers and encoded BMP, PNG and JPEG bytes.
 * GetRawFromBitmap reads color images as 32bpp ARGB. GetGrayscaleFromColorBitmap then averages
 * each pixel to one byte and pads every row to a multiple of four, and that padded buffer is
 * copied whole into an 8bpp indexed bitmap of the rounded width. Raw buffers become bitmaps
 * through a 256-entry gray palette. GetRawPixelsFromRawBitmap strips BMP row padding and flips the
 * rows to top-down order.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CyvaTro.Efts.Classes;

public static class Bitmaps
{
    public static Bitmap GetGrayscaleBitmapFromRawData(this byte[] pixels, Size size)
    {
        // A null or empty buffer gives null, not a bitmap.
        if (pixels is null || pixels.Length == 0)
            return null!;

        // Create 8 bpp grayscale
        Bitmap result = new(size.Width, size.Height, PixelFormat.Format8bppIndexed);

        // Standard grayscale palette
        ColorPalette? pal = result.Palette;
        // Index i is drawn as gray level i. Palette returns a copy, so the edited palette must be
        // assigned back.
        for (int i = 0; i < 256; i++)
            pal.Entries[i] = Color.FromArgb(i, i, i);
        result.Palette = pal;

        // Lock and copy raw data
        Rectangle rect = new(0, 0, size.Width, size.Height);
        BitmapData data = result.LockBits(rect, ImageLockMode.WriteOnly, result.PixelFormat);
        // Only complete rows present in the buffer are copied. Example: width 100, height 50 and
        // 3050 bytes give 30 rows, and the rest of the bitmap is left as created.
        int rows = Math.Min(size.Height, pixels.Length / size.Width);
        // Rows are copied one at a time because destination rows start Stride bytes apart, and
        // Stride can exceed Width.
        for (int y = 0; y < rows; y++)
            Marshal.Copy(pixels, y * size.Width, IntPtr.Add(data.Scan0, y * data.Stride), size.Width);
        result.UnlockBits(data);
        return result;
    }

    /// <summary>
    /// The width is rounded up to a multiple of four, so the 8bpp stride equals it and the padded
    /// gray buffer fits in a single copy. A 10-pixel-wide image gives 12 columns, and the last two
    /// are white.
    /// </summary>
    public static Bitmap GetGrayscaleBitmapFromColorBitmap(this Bitmap colorBitmap)
    {
        // Create 8 bpp grayscale
        Bitmap result = new((colorBitmap.Width + 3) / 4 * 4, colorBitmap.Height, PixelFormat.Format8bppIndexed);

        // Standard grayscale palette
        ColorPalette? pal = result.Palette;
        for (int i = 0; i < 256; i++)
            pal.Entries[i] = Color.FromArgb(i, i, i);
        result.Palette = pal;

        // Lock and copy raw data
        BitmapData data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.WriteOnly,
            PixelFormat.Format8bppIndexed);
        byte[] grayscaleBytes = GetGrayscaleFromColorBitmap(colorBitmap);
        Marshal.Copy(grayscaleBytes, 0, data.Scan0, grayscaleBytes.Length);
        result.UnlockBits(data);
        return result;
    }

    public static Bitmap CropImage(this Bitmap image, Rectangle cropArea)
    {
        return new Bitmap(image).Clone(cropArea, image.PixelFormat);
    }

    /// <summary>
    /// When the padded width already equals stride, the input array is returned unchanged, header
    /// included.
    /// </summary>
    public static byte[] GetRawPixelsFromRawBitmap(byte[] pixels, int width, int stride, int height)
    {
        int bmpStride = (width + 3) / 4 * 4;
        if (bmpStride == stride) //no conversion necessary
            return pixels;
        // The BMP scanlines are padded to a multiple of 4 bytes, so we need to strip padding when converting to raw pixels.
        // Strip padding and minimize copying by processing row by row
        byte[] result = new byte[stride * height];

        // Either branch leaves headerSize at 1078, so rows are always read from that offset.
        int headerSize = pixels.Length - result.Length;
        if (pixels.Length - (stride * height) != 1078)
            headerSize = 1078;

        // go to 0 0 axis
        for (int y = height - 1; y >= 0; y--)
        {
            // Calculate offset in source including padding
            int sourceOffset = headerSize + (y * bmpStride);
            // Calculate destination offset without padding
            int destOffset = (height - y - 1) * stride;
            // BMP rows run bottom-up, so source row y goes to destination row height - y - 1.
            // Example: width 10, stride 10 and height 3 give bmpStride 12, and source row 2 at
            // offset 1078 + 24 becomes destination row 0.
            Buffer.BlockCopy(pixels, sourceOffset, result, destOffset, Math.Min(stride, bmpStride));
        }

        return result;
    }

    public static byte[] GetGrayscaleRawFromBitmap(this Bitmap bitmap)
    {
        // 8bpp indexed images return their stored index bytes; every other format is averaged from
        // 32bpp ARGB.
        if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
            return GetGrayRawFromBitmap(bitmap);
        // Create grayscale raw conversion of a color bitmap
        return GetGrayscaleFromColorBitmap(bitmap);
    }

    public static byte[] GetGrayscaleFromColorBitmap(Bitmap colorBitmap)
    {
        // Each pixel is four bytes in the order blue, green, red, alpha. At 32bpp the stride is
        // exactly four times the width, so i needs no row skipping.
        byte[] colorRaw = GetRawFromBitmap(colorBitmap);
        int bmpStride = (colorBitmap.Width + 3) / 4 * 4;
        byte[] result = new byte[colorBitmap.Height * bmpStride];

        int i = 0;
        int idx = 0;
        for (int y = 0; y < colorBitmap.Height; y++)
        {
            for (int x = 0; x < colorBitmap.Width; x++)
            {
                byte b = colorRaw[i++];
                byte g = colorRaw[i++];
                byte r = colorRaw[i++];
                i++;
                // The average is truncated: r 255, g 0, b 0 gives 85.
                byte gray = (byte)((r + g + b) / 3);
                result[idx++] = gray;
            }

            //0xFF for padding
            for (int x = colorBitmap.Width; x < bmpStride; x++)
                result[idx++] = 0xFF;
        }

        return result;
    }

    private static byte[] GetGrayRawFromBitmap(Bitmap bitmap)
    {
        Rectangle rect = new(0, 0, bitmap.Width, bitmap.Height);
        BitmapData data = null!;
        try
        {
            data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, bitmap.PixelFormat);
            byte[] result = new byte[(data.Stride < 0 ? -data.Stride : data.Stride) * data.Height];

            // With a negative stride, rows lie |Stride| bytes apart going backwards from Scan0, so
            // each row is copied separately and packed Width bytes apart.
            if (data.Stride >= 0)
                Marshal.Copy(data.Scan0, result, 0, result.Length);
            else
            {
                IntPtr srcPtr = data.Scan0;
                for (int y = 0; y < bitmap.Height; y++)
                {
                    IntPtr srcRow = IntPtr.Add(srcPtr, y * data.Stride);
                    Marshal.Copy(srcRow, result, y * data.Width, data.Width);
                }
            }

            return result;
        }
        finally
        {
            // data stays null if LockBits threw, and only locked data may be unlocked.
            if (data is not null)
                bitmap.UnlockBits(data);
        }
    }

    public static byte[] GetRawFromBitmap(Bitmap bitmap)
    {
        Rectangle rect = new(0, 0, bitmap.Width, bitmap.Height);
        BitmapData data = null!;
        try
        {
            // Locking as 32bpp ARGB makes GDI+ convert any source format to four bytes per pixel.
            data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            byte[] result = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, result, 0, result.Length);

            return result;
        }
        finally
        {
            if (data is not null)
                bitmap.UnlockBits(data);
        }
    }

    public static Bitmap GetImage(this byte[] bytes)
    {
        using var stream = new MemoryStream(bytes);
        return Image.FromStream(stream) as Bitmap;
    }

    public static byte[] GetByteArray(this Image image)
    {
        using var stream = new MemoryStream();
        image.Save(stream, ImageFormat.Bmp);
        return stream.ToArray();
    }

    public static byte[] GetJpegByteArray(this Image image)
    {
        using var stream = new MemoryStream();
        image.Save(stream, ImageFormat.Jpeg);
        return stream.ToArray();
    }

    public static void SaveBmp(this Bitmap bitmap, string fileName)
    {
        bitmap.Save(fileName, ImageFormat.Bmp);
    }

    public static void SavePng(this Bitmap bitmap, string fileName)
    {
        bitmap.Save(fileName, ImageFormat.Png);
    }


    /// <summary>
    /// Quality of 100 not supported.
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    public static byte[] CompressJpeg(this Image image, int qualityLevel)
    {
        // Quality 100 throws before any encoding. Other levels go to the JPEG encoder found by its
        // format GUID, with the quality passed as a long.
        if (qualityLevel == 100)
            throw new NotImplementedException("Lossless JPEG not yet supported");
        using var stream = new MemoryStream();
        ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid)!;
        using var encoderParams = new EncoderParameters(1);
        encoderParams.Param[0] = new EncoderParameter(Encoder.Quality, (long)qualityLevel);
        image.Save(stream, codec, encoderParams);
        return stream.ToArray();
    }
}
