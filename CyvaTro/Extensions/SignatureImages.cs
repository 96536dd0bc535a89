using CyvaTro.Efts.Enums;
using CyvaTro.Printing.Helpers;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace CyvaTro.Extensions
{
    public static class SignatureImages
    {
        /// <summary>The stored signature of this type as a BitmapSource, or null if there is none.</summary>
        public static BitmapSource GetSignatureBitmapSource(this Efts.Extension.Signatures signatures, SignatureType signatureType)
        {
            using Bitmap bitmap = signatures?.GetBitmap(signatureType);
            return bitmap == null ? null : Bitmaps.BitmapToBitmapSource(bitmap);
        }

        /// <summary>True when there is no bitmap or nothing is drawn on it (every pixel white or transparent).</summary>
        public static bool IsBitmapBlank(this Bitmap bitmap)
        {
            if (bitmap == null || bitmap.Width == 0 || bitmap.Height == 0)
                return true;

            // GetPixel is called once per pixel, so the cost grows with width times height.
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color color = bitmap.GetPixel(x, y);
                    // A fully transparent pixel counts as blank whatever its colour. Any visible
                    // pixel that is not pure white counts as ink.
                    if (color.A != 0 && (color.R != 255 || color.G != 255 || color.B != 255))
                        return false;
                }

            return true;
        }
    }
}
