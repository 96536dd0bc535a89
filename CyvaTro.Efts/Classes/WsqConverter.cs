/*
 * Wraps the WSQ helpers to read image sizes, decode WSQ into bitmaps, bitmap bytes or raw pixels,
 * and encode raw grayscale pixels back into WSQ.
 */
using System.Drawing;
using CyvaTro.NBIS;

namespace CyvaTro.Efts.Classes
{
	public class WsqConverter
	{
		public Size GetSizeFromWsq(byte[] pixels)
		{
			return WSQ.GetWsqSize(pixels);
		}

		public byte[] ConvertFromWsqToBmp(byte[] pixels)
		{
			// The decoded Bitmap is disposed once GetByteArray returns, whereas
			// ConvertFromWsqToBitmap hands the Bitmap to the caller, who must dispose it.
			using var bitmap = WSQ.FromWsqToBitmap(pixels);

			return bitmap.GetByteArray();
		}

		public byte[] ConvertFromWsqToRaw(byte[] pixels)
		{
			return WSQ.FromWsqToRaw(pixels);
		}

		public Bitmap ConvertFromWsqToBitmap(byte[] pixels)
		{
			return WSQ.FromWsqToBitmap(pixels);
		}

		public byte[] ConvertFromRawToWsq(byte[] pixels, Size size, int resolution = 500, int bpp = 8, bool includeNistMetadata = false)
		{
			using (var bitmap = Bitmaps.GetGrayscaleBitmapFromRawData(pixels, size))
			{
				return WSQ.FromBitmapToWsq(bitmap, 1.5F, resolution, "", includeNistMetadata ? 1 : 0);
			}
		}
	}
}
