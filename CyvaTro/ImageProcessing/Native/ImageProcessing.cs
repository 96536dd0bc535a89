/*
 * Exposes one static Dither entry point that forwards the bitmap to DitherService and returns its
 * result.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Numerics;
using CyvaTro.ImageProcessing.Enums;

namespace CyvaTro.ImageProcessing.Native;

public static class ImageProcessing
{
    public static Bitmap Dither(Bitmap bitmap)
    {
        return DitherService.Dither(bitmap);
    }
}
