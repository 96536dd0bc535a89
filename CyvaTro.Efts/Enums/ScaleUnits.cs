/*
 * Units for scale values: 0 for no scale, 1 for pixels per inch and 2 for pixels per centimetre.
 */
namespace CyvaTro.Efts.Enums
{
	public enum ScaleUnits
	{
		NoScale = 0,

		PixelsPerInch = 1,

		PixelsPerCentimeter = 2
	}
}
