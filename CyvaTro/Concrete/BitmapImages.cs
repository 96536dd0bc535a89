/*
 * Extension methods that move WPF bitmaps to and from bytes and files. They cover BMP, PNG and
 * JPEG encoding, decoding bytes into a BitmapImage, and building a BitmapSource from raw pixel
 * data through a System.Drawing Bitmap. They can also reset DPI metadata to 96 without changing
 * the pixels.
 */
using CyvaTro.Printing.Helpers;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

using CyvaTro.Extensions;

using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

using static System.Windows.Media.Imaging.BitmapCacheOption;
using static System.Windows.Media.Imaging.BitmapCreateOptions;

namespace CyvaTro.Concrete;

public static class BitmapImages
{
    // https://www.codeproject.com/Questions/678813/How-to-Convert-ImageSource-to-byte
    public static byte[] GetByteArray(this BitmapSource bitmapSource)
    {
        // Encodes one frame as BMP in memory and returns the whole encoded file, headers included.
        BmpBitmapEncoder encoder = new();
        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
        using MemoryStream memoryStream = new();
        encoder.Save(memoryStream);
        return memoryStream.ToArray();
    }

    public static void SaveBmp(this BitmapSource bitmapSource, string fileName)
    {
        // FileMode.Create overwrites any existing file at fileName, for both BMP and PNG saving.
        BmpBitmapEncoder encoder = new();
        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

        using Stream stream = new FileStream(fileName, FileMode.Create);
        encoder.Save(stream);
    }

    public static void SavePng(this BitmapSource bitmapSource, string fileName)
    {
        PngBitmapEncoder encoder = new();
        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
        using Stream stream = new FileStream(fileName, FileMode.Create);
        encoder.Save(stream);
    }

    public static BitmapSource GetBitmapSourceFromRaw(this byte[] rawData, Size size)
    {
        // The raw bytes become a System.Drawing Bitmap first and are then converted to a WPF
        // BitmapSource.
        Bitmap bitmap = rawData.GetGrayscaleBitmapFromRawData(size);
        return bitmap.BitmapToBitmapSource();
    }

    // http://stackoverflow.com/questions/2932500/c-sharp-convert-byte-array-to-bitmapimage
    public static BitmapImage GetBitmapImage(this byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }

        using MemoryStream stream = new(bytes);
        BitmapImage image = new();
        image.BeginInit();
        // OnLoad decodes the whole stream during EndInit, so the MemoryStream can be disposed when
        // the method returns.
        image.CacheOption = OnLoad;
        image.StreamSource = stream;
        image.CreateOptions = PreservePixelFormat;
        image.EndInit();
        return image;
    }

    public static BitmapSource NormalizeDpi(this BitmapSource bitmapSource)
    {
        if (bitmapSource == null)
        {
            return null;
        }

        // Within 0.01 of 96 on both axes, the same instance is returned unchanged.
        if (Math.Abs(bitmapSource.DpiX - 96.0) < 0.01 && Math.Abs(bitmapSource.DpiY - 96.0) < 0.01)
        {
            return bitmapSource;
        }

        // Bytes per row, rounded up: 101 pixels at 8 bits gives 101, and 10 pixels at 1 bit gives
        // (10+7)/8 = 2.
        int stride = (bitmapSource.PixelWidth * bitmapSource.Format.BitsPerPixel + 7) / 8;
        byte[] pixels = new byte[stride * bitmapSource.PixelHeight];

        bitmapSource.CopyPixels(pixels, stride, 0);

        // Same pixels, format and palette; only the DPI changes, so WPF draws one
        // device-independent unit per pixel.
        BitmapSource corrected = BitmapSource.Create(
            bitmapSource.PixelWidth,
            bitmapSource.PixelHeight,
            96,
            96,
            bitmapSource.Format,
            bitmapSource.Palette,
            pixels,
            stride);

        // Freezing makes the result immutable and usable from other threads.
        corrected.Freeze();
        return corrected;
    }

    public static BitmapImage GetFingerImage(this byte[] bytes)
    {
        // Zeroes eight bytes from offset 38 in the caller's own array; arrays shorter than 46
        // bytes throw.
        Array.Clear(bytes, 38, 8);
        BitmapImage image = new();
        image.BeginInit();
        // The stream stays open, since the Default cache option may read from it after EndInit.
        image.CacheOption = Default;
        image.StreamSource = new MemoryStream(bytes);
        image.EndInit();
        return image;
    }

    public static byte[] CompressJpeg(this BitmapSource bitmapSource, int qualityLevel = 100)
    {
        JpegBitmapEncoder encoder = new();
        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
        // QualityLevel must lie between 1 and 100; the default of 100 is the highest quality.
        encoder.QualityLevel = qualityLevel;
        using (MemoryStream ms = new())
        {
            encoder.Save(ms);
            return ms.ToArray();
        }
    }
}
