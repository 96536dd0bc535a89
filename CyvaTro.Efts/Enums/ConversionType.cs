/*
 * Chooses between height and weight conversions; the members take the implicit values 0 and 1.
 */
namespace CyvaTro.Efts.Enums
{
	public enum ConversionType
	{
		Height,
		Weight
	}
}
