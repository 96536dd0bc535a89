/*
 * Converts signature data (packed one-bit raw, vector strokes or fax bytes) into Bitmaps, and
 * converts Bitmaps or raw grayscale back into packed one-bit raw.
 */
using System.Drawing;

namespace CyvaTro.Efts.Abstract
{
	public interface ISignatureToBitmapConverter
	{
		Bitmap ConvertFromRawToBmp(byte[] raw, Size size);
		Bitmap ConvertFromVectorToBmp(byte[] pixels, float scaling, int penWidth);
		Bitmap ConvertFromFaxToBmp(byte[] pixels);
		byte[] ConvertFromBmpToOneBitRaw(Bitmap bitmap);
		byte[] ConvertFromBmpToOneBitRaw(byte[] raw, Size size);
	}
}
