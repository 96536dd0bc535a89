/*
 * Turns a System.Drawing bitmap into a WPF BitmapSource by locking its pixels as 32-bit ARGB and
 * passing the locked buffer to BitmapSource.Create, which must run before UnlockBits in the
 * finally block.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyvaTro.Presentation.Services.Images;

public static class ImageHelpers
{
    public static BitmapSource ConvertGrayscaleBitmapToSource(Bitmap bitmap)
    {
        var rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        var bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        try
        {
            // Four bytes per pixel, so a 10 by 5 image needs 200 bytes.
            var length = (rectangle.Width * rectangle.Height) * 4;

            // Bgra32 matches the in-memory byte order of GDI+ Format32bppArgb, so pixels need no
            // reordering.
            return BitmapSource.Create(
                bitmap.Width, bitmap.Height,
                bitmap.HorizontalResolution, bitmap.VerticalResolution,
                PixelFormats.Bgra32, null,
                bitmapData.Scan0, length, bitmapData.Stride);
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }
    }
}
