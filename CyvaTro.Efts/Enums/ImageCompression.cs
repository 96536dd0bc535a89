/*
 * Image compression codes 0 through 6, with 0 meaning none; the values are explicit, so reordering
 * the members keeps each code.
 */
namespace CyvaTro.Efts.Enums
{
	public enum ImageCompression
	{
		None = 0,

		Wsq20 = 1,

		JpegB = 2,

		JpegL = 3,

		Jp2 = 4,

		Jp2L = 5,

		Png = 6
	}
}
