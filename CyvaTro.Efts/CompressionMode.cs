/*
 * Switches between no compression and lossless compression, with the explicit codes 0 and 1.
 */
namespace CyvaTro.Efts
{
	internal enum CompressionMode
	{
		None = 0,
		Lossless = 1
	}
}
