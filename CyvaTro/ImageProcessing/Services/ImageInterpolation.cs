/*
 * Stretches pixel levels so that blackLevel maps to 0 and whiteLevel to 255, clamping the rest;
 * with 50 and 200 the factor is 1.7, so 125 becomes 127 and 30 becomes 0.
 */
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.ImageProcessing.Extensions;

namespace CyvaTro.ImageProcessing.Services;

public static class ImageInterpolation
{
    public static void Execute(Image<Gray, byte> image, int blackLevel, int whiteLevel)
    {
        // Identity levels skip the pass.
        if (blackLevel is 0 && whiteLevel is 255)
        {
            return;
        }

        // iterate over all pixels
        byte[] bytes = image.Bytes;
        float invPercentage =  255f / (whiteLevel - blackLevel);

        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = Interpolation(bytes[i], blackLevel, invPercentage);
        }

        image.Bytes = bytes;
    }

    private static byte Interpolation(double value, int blackLevel, float percentage)
    {
        return (byte)((value - blackLevel) * percentage).Clamp(0, 255);
    }
}
