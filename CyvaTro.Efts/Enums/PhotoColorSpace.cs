namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// The explicit values keep each colour space's number fixed.
	/// </summary>
	public enum PhotoColorSpace
	{
		/// <summary>
		/// YCC: 0
		/// </summary>
		YCC = 0,

		/// <summary>
		/// Grayscale: 1
		/// </summary>
		Gray = 1,

		/// <summary>
		/// RGB: 2
		/// </summary>
		RGB = 2,

		/// <summary>
		/// sRGB: 3
		/// </summary>
		SRGB = 3
	}
}
