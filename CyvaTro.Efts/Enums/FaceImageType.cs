namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Explicit values keep each image type's number stable if members are reordered.
	/// </summary>
	public enum FaceImageType
	{
		/// <summary>
		/// Face: 0
		/// </summary>
		Face = 0,

		/// <summary>
		/// Scar: 1
		/// </summary>
		Scar = 1,

		/// <summary>
		/// Mark: 2
		/// </summary>
		Mark = 2,

		/// <summary>
		/// Tattoo: 3
		/// </summary>
		Tattoo = 3
	}
}
