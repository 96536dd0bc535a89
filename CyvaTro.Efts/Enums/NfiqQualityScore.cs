/*
 * NFIQ quality scores where 1 is best and 5 is worst; 0 marks an unknown score, so it must be
 * excluded before ranking by number.
 */
namespace CyvaTro.Efts.Enums
{
	public enum NfiqQualityScore
	{
		Unknown = 0,
		Excellent = 1,
		Good = 2,
		Average = 3,
		Fair = 4,
		Poor = 5
	}
}
