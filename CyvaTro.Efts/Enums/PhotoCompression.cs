namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// The explicit values keep each compression's number fixed. The names stand as written.
	/// </summary>
	public enum PhotoCompression
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,

		/// <summary>
		/// Lossy
		/// </summary>
		Baseless = 1,

		/// <summary>
		/// Value 2 is lossless, as distinct from value 1 in the same enum.
		/// </summary>
		Lossless = 2
	}
}
