/*
 * Prepares a grayscale image for black-and-white printing: Dither resizes it to the output DPI,
 * applies inverse gamma and remaps its palette. It can then sharpen the image and add
 * high-frequency detail taken from the original. Finally it hands a bitmap to the native Dither
 * and stamps OutputDPI on the result. Each step after Resize works in place on the resized image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using CyvaTro.ImageProcessing.Extensions;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.ImageProcessing.Native;
using static CyvaTro.ImageProcessing.Extensions.ImageExtension;

namespace CyvaTro.ImageProcessing.Services;

public static class BlackWhitePrintService
{
    public static Bitmap Dither(this Image<Gray, byte> image, DitheringSettings ditheringSettings)
    {
        Image<Gray, byte> result = image.Resize(ditheringSettings);

        // Apply gamma correction
        if (Math.Abs(ditheringSettings.Gamma - 1) > double.Epsilon)
        {
            // When InputDPI equals OutputDPI, Resize returns the caller's image, so these in-place
            // steps then change the input.
            result._GammaCorrect(1 / ditheringSettings.Gamma);
        }

        // Adjust palette
        if (ditheringSettings.Black != 0 || ditheringSettings.White != 255)
        {
            result.AdjustPalette(ditheringSettings.Black, ditheringSettings.White);
        }

        // Sharpen the result
        if (ditheringSettings.Sharpen > 0)
        {
            result = Sharpen(result, image, ditheringSettings);
        }

        Bitmap bitmap = result.ToBitmap();
        bitmap.SetResolution(ditheringSettings.OutputDPI, ditheringSettings.OutputDPI);

        Bitmap dithered = CyvaTro.ImageProcessing.Native.ImageProcessing.Dither(bitmap);
        // Set again on the returned bitmap, so the output carries OutputDPI whatever the native
        // step returns.
        dithered.SetResolution(ditheringSettings.OutputDPI, ditheringSettings.OutputDPI);
        return dithered;
    }

    public static Image<Gray, byte> Enhance(Image<Gray, byte> image)
    {
        return ContrastService.ProcessFingerprints(image);
    }

    public static Image<Gray, byte> Resize(this Image<Gray, byte> image, DitheringSettings ditheringSettings)
    {
        float scalePercent = ditheringSettings.OutputDPI / ditheringSettings.InputDPI;
        if (scalePercent is 1f)
        {
            return image;
        }

        // Width is then rounded down to a multiple of 4: at 500 to 1200 DPI, width 101 gives
        // ceil(242.4) = 243, then 240; height is not rounded.
        int newWidth = (int)Math.Ceiling(image.Size.Width * scalePercent);
        int newHeight = (int)Math.Ceiling(image.Size.Height * scalePercent);

        // Width needs to be divisible by 4
        newWidth = newWidth / 4 * 4;

        return image.Resize(newWidth, newHeight, Inter.Cubic);
    }

    private static Image<Gray, byte> Sharpen(Image<Gray, byte> resized, Image<Gray, byte> original, DitheringSettings ditheringSettings)
    {
        using Image<Gray, byte> temp = resized.CopyBlank();
        CvInvoke.Laplacian(resized, temp, DepthType.Cv8U);
        CvInvoke.Subtract(resized, temp, resized);

        Image<Gray, byte> highFrequency = ContrastService.HighFrequencyMask(original.ToBitmap(), 6).ToImage<Gray, byte>();

        // The original is masked before resizing, and the product is then brought to the same
        // scale as resized so that AddWeighted can combine them.
        CvInvoke.Multiply(original, highFrequency, highFrequency);
        highFrequency = highFrequency.Resize(ditheringSettings);

        CvInvoke.AddWeighted(resized, 1, highFrequency, ditheringSettings.HighFrequencyStrength, 0, resized);
        highFrequency.Dispose();
        return resized;
    }
}
