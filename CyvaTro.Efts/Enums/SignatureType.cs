namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Origin of writing the signature.
	/// </summary>
	public enum SignatureType
	{
		/// <summary>
		/// Unknown is set to -1, so Subject becomes 0 and Official becomes 1.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// Contributor signed on Livescan (SIGNASOUR).
		/// </summary>
		Subject,
		/// <summary>
		/// Official signed with Office Scanner (OFFICSIG).
		/// </summary>
		Official
	}
}
