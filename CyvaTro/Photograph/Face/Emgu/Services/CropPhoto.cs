/*
 * Cuts a region out of a bitmap. The requested rectangle is first reshaped to the configured
 * snapshot proportions, then clipped to the image bounds. That area is cloned into a new bitmap in
 * the source pixel format.
 */
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Models;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;

namespace CyvaTro.Photograph.Face.Emgu.Services;

[Export(typeof(ICropPhoto))]
internal class CropPhoto : ICropPhoto
{
    private readonly CameraSettings _cameraSettings;
    [ImportingConstructor]
    public CropPhoto(CameraSettings cameraSettings)
    {
        _cameraSettings = cameraSettings;
    }
    public Bitmap Crop(byte[] imageData, Rectangle rectangle)
    {
        var image = CreateImageFromBytesArray(imageData);
        return Crop(image, rectangle);
    }
    /// <summary>
    /// Height comes from the requested width and the snapshot ratio. For example, a 600x800
    /// snapshot gives 0.75, so width 300 yields height 400. A negative X or Y moves to 0 without
    /// changing the size, so the box shifts inward.
    /// </summary>
    public Bitmap Crop(Bitmap bitmap, Rectangle rectangle)
    {
        var aspectRatio = (double)_cameraSettings.PhotoSnapshotSize.Width / _cameraSettings.PhotoSnapshotSize.Height;

        var imageSize = bitmap.Size;
        var height = (int)(rectangle.Width / aspectRatio);
        var resultRect = new Rectangle(Math.Max(0, rectangle.X), Math.Max(0, rectangle.Y), rectangle.Width, height);

        // When the box ends exactly on the image's bottom edge, width is recomputed from the
        // truncated height. With the numbers above, 400 × 0.75 gives 300 again.
        if (resultRect.Bottom == imageSize.Height)
        {
            resultRect = new Rectangle(Math.Max(0, rectangle.X), Math.Max(0, rectangle.Y), (int)(resultRect.Height * aspectRatio), resultRect.Height);
        }

        return CropBitmap(bitmap, resultRect);
    }

    private static Bitmap CropBitmap(Bitmap source, Rectangle cropArea)
    {
        // Intersecting with the image bounds trims any part of the box past the right or bottom
        // edge, so Clone only gets in-range pixels.
        cropArea = Rectangle.Intersect(cropArea, new Rectangle(0, 0, source.Width, source.Height));
        return source.Clone(cropArea, source.PixelFormat);
    }

    private static Bitmap CreateImageFromBytesArray(byte[] bytes)
    {
        return new Bitmap(Image.FromStream(new MemoryStream(bytes)));
    }

}
