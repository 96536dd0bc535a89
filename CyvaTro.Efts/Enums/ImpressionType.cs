/*
 * Impression type codes with explicit values; the numbering skips 9 and 16 to 27, so casting one
 * of those numbers yields an unnamed value.
 */
namespace CyvaTro.Efts.Enums
{
	public enum ImpressionType
	{
		LiveScanPlain = 0,

		LiveScanRolled = 1,

		NonLiveScanPlain = 2,

		NonLiveScanRolled = 3,

		LatentImpression = 4,

		LatentTracing = 5,

		LatentPhoto = 6,

		LatentLift = 7,

		LiveScanVerticalSwipe = 8,

		LiveScanPalm = 10,

		NonLiveScanPalm = 11,

		LatentPalmImpression = 12,

		LatentPalmTracing = 13,

		LatentPalmPhoto = 14,

		LatentPalmLift = 15,

		Other = 28,

		Unknown = 29
	}
}
