/*
 * Two grey-level helpers for fingerprint images: a contrast stretch between clipped black and
 * white levels, and a mask that marks pixels standing out from the mean of the box around them.
 * The mask gets each box sum in constant time from a summed-area table.
 */
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.ImageProcessing.Extensions;

namespace CyvaTro.ImageProcessing.Services;

public static class ContrastService
{
    private const double ClipPercent = 0.01;
    private const int EdgeThreshold = 8;

    /// <summary>Stretches the grey levels of a fingerprint so that its ridges use the full range.</summary>
    public static Image<Gray, byte> ProcessFingerprints(Image<Gray, byte> image)
    {
        // The stretch works on a copy, so the caller's image is left unchanged.
        Image<Gray, byte> result = image.Copy();
        var (blackLevel, whiteLevel) = result.GetMinMaxLevels(ClipPercent, ClipPercent);
        ImageInterpolation.Execute(result, blackLevel, whiteLevel);
        return result;
    }

    /// <summary>A 0/1 mask of the pixels that differ from their neighbourhood mean (box of the given radius).</summary>
    public static Bitmap HighFrequencyMask(Bitmap bitmap, int radius)
    {
        using Image<Gray, byte> image = bitmap.ToImage<Gray, byte>();
        using Image<Gray, byte> mask = new(image.Size) { Bytes = HighFrequencyMask(image.Bytes, image.Width, image.Height, radius) };
        return mask.ToBitmap();
    }

    public static byte[] HighFrequencyMask(byte[] pixels, int width, int height, int radius)
    {
        // summed-area table for the box means
        var sums = new long[(width + 1) * (height + 1)];
        // Entry (y+1, x+1) holds the sum of all pixels above and to the left, inclusive; the extra
        // zero row and column spare bounds checks.
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
                sums[(y + 1) * (width + 1) + x + 1] = pixels[y * width + x] + sums[y * (width + 1) + x + 1] + sums[(y + 1) * (width + 1) + x] - sums[y * (width + 1) + x];

        var mask = new byte[width * height];
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                // The box is clipped at the edges, so its pixel count varies: radius 1 at corner
                // (0,0) covers 4 pixels, while inside it covers 9.
                int x0 = Math.Max(0, x - radius), x1 = Math.Min(width, x + radius + 1);
                int y0 = Math.Max(0, y - radius), y1 = Math.Min(height, y + radius + 1);
                long sum = sums[y1 * (width + 1) + x1] - sums[y0 * (width + 1) + x1] - sums[y1 * (width + 1) + x0] + sums[y0 * (width + 1) + x0];
                double mean = (double)sum / ((x1 - x0) * (y1 - y0));
                mask[y * width + x] = Math.Abs(pixels[y * width + x] - mean) > EdgeThreshold ? (byte)1 : (byte)0;
            }
        return mask;
    }
}
