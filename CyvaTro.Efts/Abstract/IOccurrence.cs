using System.Collections.Generic;

namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// An occurrence of an information unit of the same type.
	/// </summary>
	public interface IOccurrence : IList<IRecord>
	{
		/// <summary>
		/// Settable here, whereas IRecord.EftsFile is get-only and is set through Initialize.
		/// </summary>
		EftsFile EftsFile { get; set; }

		/// <summary>
		/// Converts an Occurrence Group into data in the transaction.
		/// </summary>
		void Deserialize(byte[] data, ref int index);

		/// <summary>
		/// Converts the record into data to be put into the file or sent in the transaction.
		/// </summary>
		void Serialize(System.Collections.Generic.List<byte> data);
	}
}
