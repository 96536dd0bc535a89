/*
 * Converts a WPF image source to a System.Drawing bitmap by encoding it as BMP into memory, then
 * decoding those bytes. The source must be a BitmapSource, or the cast throws.
 */
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyvaTro.Lite.Helpers;

public static class ImageHelpers
{
    /// <summary>The picture shown (a bitmap source) as a System.Drawing bitmap.</summary>
    public static Bitmap ConvertSourceToBitmap(ImageSource source)
    {
        var encoder = new BmpBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create((BitmapSource)source));
        using var stream = new MemoryStream();
        encoder.Save(stream);
        return new Bitmap(new MemoryStream(stream.ToArray()));
    }
}
