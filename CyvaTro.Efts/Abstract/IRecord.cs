using System.Collections.Generic;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// An information unit or Record.
	/// </summary>
	public interface IRecord : IDictionary<int, Field>
	{
		/// <summary>
		/// Set the EFTS file belonging to this record.
		/// </summary>
		void Initialize(EftsFile eftsFile);

		/// <summary>
		/// A reference to the transaction.
		/// </summary>
		EftsFile EftsFile { get; }

		/// <summary>
		/// Gets or sets the value at field number, row and column. (x.x.x)
		/// </summary>
		string? this[int fieldNumber, int row, int column] { get; set; }
		/// <summary>
		/// Gets or sets the value at field number and row. (x.x)
		/// </summary>
		string? this[int fieldNumber, int row] { get; set; }

		/// <summary>
		/// A third indexer keyed by string instead of field number. Numeric field numbers are in
		/// FieldNumbers, and the dictionary keys are those same ints.
		/// </summary>
		string? this[string mnemonic] { get; set; }

		/// <summary>
		/// Converts an Information Unit into data in the transaction.
		/// </summary>
		void Deserialize(byte[] data, ref int fsIndex);

		/// <summary>
		/// Converts the record into data to be put into the file or sent in the transaction.
		/// </summary>
		void Serialize(List<byte> data);

		/// <summary>
		/// The Record Type of this record.
		/// </summary>
		RecordType RecordType { get; }

		/// <summary>
		/// A separate member from Length below; the two are not interchangeable.
		/// </summary>
		int LEN { get; }

		/// <summary>
		/// The half-open length of the record in bytes.
		/// </summary>
		int Length { get; }

		/// <summary>
		/// Index occurence of the information unit of the same type.
		/// Disambiguates this Information Unit from others of the same record type.
		/// </summary>
		int IDC { get; set; }

		/// <summary>
		/// The nullable result means an absent field number gives no Field. Use AddField to create
		/// one.
		/// </summary>
		Field? GetField(int fieldNumber);
		/// <summary>
		/// The non-nullable result lets callers use the returned Field directly, unlike GetField.
		/// </summary>
		Field AddField(int fieldNumber);

		/// <summary>
		/// Order that fields are serialized in the record.
		/// </summary>
		int Order { get; }
	}
}
