/*
 * Picks minimum or native scanning resolution, coded 0 and 1.
 */
namespace CyvaTro.Efts.Enums
{
	public enum ScanningResolution
	{
		Minimum = 0,

		Native = 1
	}
}
