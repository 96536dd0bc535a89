/*
 * Turns a grey image into black and white by Floyd-Steinberg error diffusion. The Bitmap overload
 * unpacks the grey pixels into a tight array, the array overload decides each pixel, and the
 * result is packed into a 1-bit bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Emgu.CV;
using Emgu.CV.Structure;

namespace CyvaTro.ImageProcessing.Native;

public static class DitherService
{
    /// <summary>Floyd-Steinberg error diffusion of a grey image to a 1-bit black and white bitmap.</summary>
    public static Bitmap Dither(Bitmap bitmap)
    {
        using Image<Gray, byte> image = bitmap.ToImage<Gray, byte>();
        int width = image.Width, height = image.Height;
        byte[] bytes = image.Bytes;
        // Rows in the Emgu buffer may be padded, so the stride is derived and only width bytes of
        // each row are copied.
        int stride = bytes.Length / height;
        var pixels = new byte[width * height];
        for (int y = 0; y < height; y++)
            Buffer.BlockCopy(bytes, y * stride, pixels, y * width, width);
        bool[] white = Dither(pixels, width, height);

        var result = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
        BitmapData data = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
        try
        {
            var row = new byte[data.Stride];
            for (int y = 0; y < height; y++)
            {
                Array.Clear(row);
                // Bits run from the most significant end: x = 10 sets bit 0x20 of byte 1, and a
                // set bit is palette index 1, white in the default 1-bit palette.
                for (int x = 0; x < width; x++)
                    if (white[y * width + x])
                        row[x >> 3] |= (byte)(0x80 >> (x & 7));
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, data.Stride);
            }
        }
        finally
        {
            result.UnlockBits(data);
        }
        return result;
    }

    public static bool[] Dither(byte[] pixels, int width, int height)
    {
        var levels = new float[width * height];
        for (int i = 0; i < levels.Length; i++)
            levels[i] = pixels[i];

        var white = new bool[width * height];
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                int i = y * width + x;
                white[i] = levels[i] >= 128;
                // The quantisation error goes to unvisited neighbours in weights of 7, 3, 5 and 1
                // sixteenths; e.g. a level of 100 turns black and adds 43.75 to its right
                // neighbour.
                float error = levels[i] - (white[i] ? 255 : 0);
                if (x + 1 < width) levels[i + 1] += error * 7 / 16;
                if (y + 1 < height)
                {
                    if (x > 0) levels[i + width - 1] += error * 3 / 16;
                    levels[i + width] += error * 5 / 16;
                    if (x + 1 < width) levels[i + width + 1] += error * 1 / 16;
                }
            }
        return white;
    }
}
