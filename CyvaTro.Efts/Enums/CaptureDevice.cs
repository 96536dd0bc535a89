namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// No explicit values, so member order fixes the numbers 0, 1 and 2 given in the summaries.
	/// Reordering changes them.
	/// </summary>
	public enum CaptureDevice
	{
		/// <summary>
		/// Live Scan: 0
		/// </summary>
		LiveScan,
		/// <summary>
		/// Card Scan: 1
		/// </summary>
		CardScan,
		/// <summary>
		/// Image Scan: 2
		/// </summary>
		ImageScan
	}
}
