namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Annotation codes are compared as plain two-letter strings, not enum values.
	/// </summary>
	public static class AnnotationValues
	{
		/// <summary>
		/// Printable.
		/// </summary>
		public const string UnableToPrint = "UP";

		/// <summary>
		/// Not Printable.
		/// </summary>
		public const string Amputated = "XX";

		/// <summary>
		/// Not Printable.
		/// </summary>
		public const string PhysicalLimitation = "PL";
	}
}
