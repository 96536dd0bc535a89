/*
 * Grayscale helpers on Emgu CV images: centre cropping, in-place Laplacian sharpening, brightness
 * and contrast arithmetic, and level handling, where GetMinMaxLevels finds black and white points
 * from the histogram and AdjustPalette remaps pixels through a lookup table.
 */
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace CyvaTro.ImageProcessing.Extensions;

public static class ImageExtension
{
    public static Image<TColor, TDepth> Crop<TColor, TDepth>(this Image<TColor, TDepth> image, Size size) 
        where TColor : struct, IColor
        where TDepth : new()
    {
        // Centred offsets: a 100x80 image cropped to 60x60 gives 20 and 10, with odd differences
        // rounding down.
        int xOffset = (image.Size.Width - size.Width) / 2;
        int yOffset = (image.Size.Height - size.Height) / 2;

        if (xOffset < 0 || yOffset < 0)
        {
            // A requested size larger than the image in either dimension returns the input
            // instance itself.
            return image;
        }

        return image.Copy(new Rectangle(new Point(xOffset, yOffset), size));
    }

    public static void Sharpen(this Image<Gray, Byte> image)
    {
        using Image<Gray, Byte> resultImage = image.CopyBlank();
        // Modifies the image in place.
        CvInvoke.Laplacian(image, resultImage, DepthType.Cv8U);
        CvInvoke.Subtract(image, resultImage, image);
    }
    
    public static Image<Gray, byte> AdjustBrightness(this Image<Gray, byte> image, double weight)
    {
        return image + weight;
    }

    public static Image<Gray, byte> AdjustContrast(this Image<Gray, byte> image, double weight)
    {
        return image * weight;
    }

    public static (int blackLevel, int whiteLevel) GetMinMaxLevels(this Image<Gray, byte> image, double blackPointPercent, double whitePointPercent)
    {
        using DenseHistogram hist = new (256, new RangeF(0f, 256f));

        hist.Calculate(new[] { image }, false, mask: null);
        float[] binValues = hist.GetBinValues();

        int pixels = image.Mat.Size.Width * image.Mat.Size.Height;

        // Find black level
        double blackBound = pixels * blackPointPercent;
        // Percents are fractions of the pixel count: 10000 pixels with 0.01 stop at the first
        // level whose running count passes 100.
        float accumulation = 0;
        int black;
        for (black = 0; black <= 255; black++)
        {
            accumulation += binValues[black];
            if (accumulation > blackBound) break;
        }

        // Find white level
        double whiteBound = pixels * whitePointPercent;
        accumulation = 0;
        int white;
        for (white = 255; white >= 0; white--)
        {
            accumulation += binValues[white];
            if (accumulation > whiteBound) break;
        }
        // Both levels are widened by 10 within 0..255, so a black point of 40 becomes 30.
        white = Math.Min(255, white + 10);
        black = Math.Max(0, black - 10);

        return (blackLevel: black, whiteLevel: white);
    }

    public static void AdjustPalette(this Image<Gray, byte> image, int blackLevel, int whiteLevel)
    {
        // Maps input 0 to blackLevel and input 255 to whiteLevel, in place; with 125 and 255,
        // input 100 becomes about 175 after truncation.
        double step = (whiteLevel - blackLevel) / 255.0;

        using Matrix<byte> lut = new(256, 1);
        double val = blackLevel;
        for (int i = 0; i <= 255; i++)
        {
            lut.Data[i, 0] = (byte)val;
            val += step;
        }

        CvInvoke.LUT(image, lut, image);
    }
}
