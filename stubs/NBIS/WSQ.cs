// Stand-in for the NIST NBIS WSQ codec (CyvaTro.NBIS), which no package registry serves.
// It does not compress: it writes and reads its own container ("SWSQ", width, height, ppi, raw 8-bit gray pixels),
// so that the project's code can store fingerprint images and read them back unchanged.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace CyvaTro.NBIS
{
    public static class WSQ
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("SWSQ");
        private const int HeaderLength = 16;

        public static Size GetWsqSize(byte[] wsq)
        {
            // A real WSQ file is rejected here, because only this stub's own "SWSQ" header is
            // recognized.
            if (wsq == null || wsq.Length < HeaderLength || !wsq.AsSpan(0, 4).SequenceEqual(Magic))
                throw new InvalidDataException("The data is not a WSQ image.");
            return new Size(BitConverter.ToInt32(wsq, 4), BitConverter.ToInt32(wsq, 8));
        }

        public static byte[] FromWsqToRaw(byte[] wsq)
        {
            var size = GetWsqSize(wsq);
            return wsq.AsSpan(HeaderLength, size.Width * size.Height).ToArray();
        }

        public static byte[] FromRawToWsq(byte[] raw, int width, int height, int ppi)
        {
            var wsq = new byte[HeaderLength + width * height];
            Magic.CopyTo(wsq, 0);
            BitConverter.GetBytes(width).CopyTo(wsq, 4);
            BitConverter.GetBytes(height).CopyTo(wsq, 8);
            BitConverter.GetBytes(ppi).CopyTo(wsq, 12);
            raw.AsSpan(0, width * height).CopyTo(wsq.AsSpan(HeaderLength));
            return wsq;
        }

        public static Bitmap FromWsqToBitmap(byte[] wsq)
        {
            var size = GetWsqSize(wsq);
            var raw = FromWsqToRaw(wsq);
            var bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format8bppIndexed);
            var palette = bitmap.Palette;
            for (int i = 0; i < 256; i++)
                palette.Entries[i] = Color.FromArgb(i, i, i);
            bitmap.Palette = palette;
            var data = bitmap.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            for (int y = 0; y < size.Height; y++)
                Marshal.Copy(raw, y * size.Width, data.Scan0 + y * data.Stride, size.Width);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// The bit rate, comment and NIST-metadata flag are ignored, and pixels are reduced to gray
        /// by luminance. The real encoder uses the bit rate to set its compression.
        /// </summary>
        public static byte[] FromBitmapToWsq(Bitmap bitmap, float bitRate, int ppi, string comment, int includeNistMetadata)
        {
            var raw = new byte[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    var color = bitmap.GetPixel(x, y);
                    raw[y * bitmap.Width + x] = (byte)((color.R * 299 + color.G * 587 + color.B * 114) / 1000);
                }
            return FromRawToWsq(raw, bitmap.Width, bitmap.Height, ppi);
        }
    }
}
