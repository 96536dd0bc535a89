namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Information Unit Types (Record Types) used in a transaction.
	/// </summary>
	public enum RecordType
	{
		/// <summary>
		/// Zero means no record type; it is not a record in the transaction. The named types skip
		/// several numbers, such as 3, 5, 6 and 9.
		/// </summary>
		None = 0,

		/// <summary>
		/// Type 1 Transaction Record
		/// </summary>
		Transaction = 1,

		/// <summary>
		/// Type 2 Demographics Record
		/// </summary>
		Demographics = 2,

		/// <summary>
		/// Type 4 WSQ Fingerprints Record
		/// </summary>
		FingerprintsType4 = 4,

		/// <summary>
		/// Type 7 User Defined Fingerprints Record
		/// </summary>
		FingerprintsType7 = 7,

		/// <summary>
		/// Type 8 User Defined Signature Record
		/// </summary>
		Signature = 8,

		/// <summary>
		/// Type 10 User Defined Mugshot Record
		/// </summary>
		Photograph = 10,

		/// <summary>
		/// Type 14 WSQ Fingerprints Record
		/// </summary>
		FingerprintsType14 = 14,

		/// <summary>
		/// Type 15 WSQ Palms Record
		/// </summary>
		Palms = 15,

		/// <summary>
		/// Type 16 User Defined Record (with source agency as null)
		/// </summary>
		UserDefined = 16,

		/// <summary>
		/// Type 17 WSQ Image Record (either the left or right iris, or face)
		/// </summary>
		Irises = 17,

		/// <summary>
		/// Type 20 WSQ Source Representation Record
		/// </summary>
		SourceRepresentation = 20
	}
}
