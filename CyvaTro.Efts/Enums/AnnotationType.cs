namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Only Printable is marked as captured; both other values mean no print was taken.
	/// </summary>
	public enum AnnotationType
	{
		/// <summary>
		/// Not Printable (Not Captured)
		/// </summary>
		NotPrintable,
		/// <summary>
		/// Temp Not Printable (Not Captured)
		/// </summary>
		TempNotPrintable,
		/// <summary>
		/// Printable (Captured)
		/// </summary>
		Printable
	}
}
