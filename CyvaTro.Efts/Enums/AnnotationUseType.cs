namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Where the amplified fingerprints data should return the values.
	/// </summary>
	public enum AnnotationUseType
	{
		/// <summary>
		/// System.
		/// </summary>
		System,
		/// <summary>
		/// User.
		/// </summary>
		User
	}
}
