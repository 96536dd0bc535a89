/*
 * Holds one EFTS transaction as a sorted map from record type to an occurrence that owns that
 * type's records, and reads, edits and writes it as bytes. The constructor registers the
 * occurrences and points each back to this file. It then adds one transaction record and one
 * demographics record, and only after that assigns Validation, whose setter initializes it with
 * this file and Parameters. Indexers resolve mnemonics and column names through Validation down to
 * record, field, row and column numbers; the numeric setter applies upper-casing, change hooks,
 * the ValueChanged event and IsDirty. Deserialize follows the record list in Transactions.CNT, and
 * the Serialize methods refresh CNT before writing.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IOFile = System.IO.File;

namespace CyvaTro.Efts
{
	public class EftsFile : SortedList<RecordType, Abstract.IOccurrence>, IDisposable
	{
		private Serialization.Validation _validation;
		private Typed.Type01Transaction _type01Transaction;
		private Typed.Type02Enrollment _type02Demographic;
		/// <summary>
		/// This is static and shared by every EftsFile; SignatureConverter fills it lazily when
		/// nothing was assigned.
		/// </summary>
		private static Abstract.ISignatureToBitmapConverter _signatureConverter;

		public object Parameters { get; init; }


		#region Constructors

		public EftsFile(object parameters = null)
		{
			Add(RecordType.Transaction, new Standard.Type01Occurrence());
			Add(RecordType.Demographics, new Standard.Type02Occurrence());
			Add(RecordType.FingerprintsType4, new Standard.Type04Occurrence());
			Add(RecordType.FingerprintsType7, new Standard.Type07Occurrence());
			Add(RecordType.Signature, new Standard.Type08Occurrence());
			Add(RecordType.Photograph, new Standard.Type10Occurrence());
			Add(RecordType.FingerprintsType14, new Standard.Type14Occurrence());
			Add(RecordType.Palms, new Standard.Type15Occurrence());
			Add(RecordType.UserDefined, new Standard.Type16Occurrence());
			Add(RecordType.Irises, new Standard.Type17Occurrence());
			Add(RecordType.SourceRepresentation, new Standard.Type20Occurrence());

			foreach (var item in this)
				item.Value.EftsFile = this;

			// A new file starts with one transaction and one demographics record, so index 0,
			// which the typed accessors and indexers use, exists. Deserialize's Close removes both
			// again before reading.
			Transactions.AddRecord();
			Demographics.AddRecord();

			// Parameters must be set before Validation, because the Validation setter passes
			// Parameters to Initialize. The file-name and byte-array constructors chain here with
			// null parameters.
			Parameters = parameters;

			Validation = new Serialization.Validation();

			Annotations = new Extension.Annotations(this);
			Fingerprints = new Extension.Fingerprints(this);
			Palms = new Extension.Palms(this);
			Signatures = new Extension.Signatures(this);
			Documents = new Extension.Documents(this);
		}

		public EftsFile(string fileName) : this()
		{
			Read(fileName);
		}

		public EftsFile(byte[] eftsData) : this()
		{
			Deserialize(eftsData);
		}

		#endregion



		#region EFTS file members


		/// <summary>
		/// Gives 0 when the transaction record has no CNT.
		/// </summary>
		internal int NextIDC => Transactions.CNT == null ? 0 : Transactions.CNT.NextIDC;

		public bool IsDirty { get; set; }
		
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// Open means at least one demographics record exists. A new file starts open, and Close
		/// empties it.
		/// </summary>
		public bool IsOpen => Demographics.Count != 0;

		public int RecordCount => this.Sum(x => x.Value.Count);

		public string FileName { get; set; }

		public Serialization.Validation Validation
		{
			get => _validation;
			// Every assignment calls Initialize with this file and the current Parameters.
			set 
			{
				_validation = value;
				Validation.Initialize(this, Parameters);
			}
		}

		public Extension.Annotations Annotations { get; }

		public Extension.Fingerprints Fingerprints { get; }

		public Extension.Palms Palms { get; }

		public Extension.Signatures Signatures { get; }

		public Extension.Documents Documents { get; }


		#endregion

		#region Typed record accessors

		// Untyped pass-through
		public Standard.Type01Occurrence Transactions => this[RecordType.Transaction] as Standard.Type01Occurrence;
		public Standard.Type02Occurrence Demographics => this[RecordType.Demographics] as Standard.Type02Occurrence;
		public Standard.Type04Occurrence Fingerprints04 => this[RecordType.FingerprintsType4] as Standard.Type04Occurrence;
		public Standard.Type07Occurrence Fingerprints07 => this[RecordType.FingerprintsType7] as Standard.Type07Occurrence;
		public Standard.Type08Occurrence Signatures08 => this[RecordType.Signature] as Standard.Type08Occurrence;
		public Standard.Type10Occurrence Photographs => this[RecordType.Photograph] as Standard.Type10Occurrence;
		public Standard.Type14Occurrence Fingerprints14 => this[RecordType.FingerprintsType14] as Standard.Type14Occurrence;
		public Standard.Type15Occurrence Palms15 => this[RecordType.Palms] as Standard.Type15Occurrence;
		public Standard.Type16Occurrence UserDefinedImages => this[RecordType.UserDefined] as Standard.Type16Occurrence;
		public Standard.Type17Occurrence Irises => this[RecordType.Irises] as Standard.Type17Occurrence;
		public Standard.Type20Occurrence SourceRepresentation => this[RecordType.SourceRepresentation] as Standard.Type20Occurrence;

		// Typed
		public Typed.Type01Transaction Transaction => Transactions.Count == 0 ? null : _type01Transaction ?? (_type01Transaction = new Typed.Type01Transaction(Transactions[0]));
		/// <summary>
		/// Cached wrapper over demographics record 0. Unlike Transaction, it does not check for an
		/// empty occurrence first.
		/// </summary>
		public Typed.Type02Enrollment Demographic => _type02Demographic ?? (_type02Demographic = new Typed.Type02Enrollment(Demographics[0]));

		#endregion

		public static Abstract.ISignatureDecryption SignatureDecryption { get; set; }

		public static Abstract.ISignatureToBitmapConverter SignatureConverter
		{
			// Falls back to a default converter created on first use.
			get => _signatureConverter ?? (_signatureConverter = new Classes.SignatureToBitmapConverter());
			set => _signatureConverter = value;
		}

		public static Classes.WsqConverter WsqConverter { get; } = new();

		#region Subscripts



		/// <summary>
		/// Returns a demographic field by field number.
		/// </summary>
		/// <value>The <see>
		///        <cref>Field</cref>
		///    </see>.</value>
		public Standard.Field this[int fieldNumber] => this[RecordType.Demographics, fieldNumber];

		/// <summary>
		/// Returns a demographic field by mnemonic.
		/// </summary>
		/// <value>The <see>
		///        <cref>Field</cref>
		///    </see>.</value>
		public Standard.Field this[string mnemonic] => this[RecordType.Demographics, mnemonic];

		/// <summary>
		/// Returns the value of the demographic field mnemonic. The row and column paramaters are required.
		/// </summary>
		/// <value>The <see cref="string"/></value>
		public string this[string mnemonic, int row, string column]
		{
			// The record type comes from the mnemonic's validation; an unknown mnemonic or empty
			// validation gives RecordType.None.
			get => this[GetRecordType(mnemonic), mnemonic, row, column];
			set => this[GetRecordType(mnemonic), mnemonic, row, column] = value;
		}

		/// <summary>
		/// Returns the value of the demographic field mnemonic, The row and column paramaters are required.
		/// </summary>
		/// <value>The <see cref="string"/></value>
		public string this[string mnemonic, int row, int column]
		{
			// Always record index 0, and column is a number, not a column name.
			get => this[GetRecordType(mnemonic), 0, mnemonic, row, column];
			set => this[GetRecordType(mnemonic), 0, mnemonic, row, column] = value;
		}

		/// <summary>
		/// Returns a record by type and field number.
		/// </summary>
		public Standard.Field this[RecordType recordType, int fieldNumber]
		{
			get
			{

				// Only record 0 of the transaction or demographics type is reachable here; any
				// other type throws ArgumentOutOfRangeException.
				return recordType switch {
					RecordType.Transaction => Transactions[0].GetField(fieldNumber),
					RecordType.Demographics => Demographics[0].GetField(fieldNumber),
					_ => throw new ArgumentOutOfRangeException(nameof(recordType))
				};
			}
		}

		/// <summary>
		/// Returns a record by type and mnemonic.
		/// </summary>
		public Standard.Field this[RecordType recordType, string mnemonic]
		{
			get
			{
				return recordType switch {
					RecordType.Transaction => Transactions[0].GetField(mnemonic),
					RecordType.Demographics => Demographics[0].GetField(mnemonic),
					_ => throw new ArgumentOutOfRangeException(nameof(recordType))
				};
			}
		}

		/// <summary>
		/// Returns the value of a field in the record type specified by the field number, row and column.
		/// </summary>
		public string this[RecordType recordType, int fieldNumber, int row, int column]
		{
			get => this[recordType, 0, fieldNumber, row, column];
			set => this[recordType, 0, fieldNumber, row, column] = value;
		}

		/// <summary>
		/// Returns the value of a field in the record type specified by the field number, row and column.
		/// </summary>
		public string this[RecordType recordType, string mnemonic, int row, int column]
		{
			get => this[recordType, 0, mnemonic, row, column];
			set => this[recordType, 0, mnemonic, row, column] = value;
		}

		/// <summary>
		/// Returns a column in the specified record by the n mnemonic and subm mnemonic.
		/// </summary>
		public string this[RecordType recordType, string mnemonic, int row, string subMnemonic]
		{
			// Returns null when validation is empty, the field is unknown, or the named column
			// exists without a column number. A column name that validation does not know falls
			// back to column 0.
			get
			{
				var columnNumber = 0;

				if (Validation.IsEmpty)
					return null;

				{
					if (Validation[recordType, mnemonic] == null)
						return null;

					var columnValidation = this.Validation[recordType, mnemonic, subMnemonic];

					if (columnValidation != null)
					{
						if (!columnValidation.ColumnNumber.HasValue)
							return null;

						columnNumber = columnValidation.ColumnNumber.Value;
					}
				}


				return this[recordType, 0, mnemonic, row, columnNumber];
			}
			// Unlike the getter, this throws when validation is empty and ignores an unknown field
			// silently. A known column without a number makes ColumnNumber.Value throw
			// InvalidOperationException.
			set
			{
				var columnNumber = 0;

				if (Validation.IsEmpty)
					throw new ArgumentException("The validation file was not loaded.");

				if (Validation[recordType, mnemonic] == null)
					return;

				var columnValidation = this.Validation[recordType, mnemonic, subMnemonic];

				if (columnValidation != null)
					columnNumber = columnValidation.ColumnNumber.Value;


				this[recordType, 0, mnemonic, row, columnNumber] = value;
			}
		}

		/// <summary>
		/// Returns the value of a field in the specified record for the record index.
		/// </summary>
		public string this[RecordType recordType, int recordIndex, string mnemonic, int row, int column]
		{
			// Resolves the mnemonic to a field number through its validation. Returns null when
			// validation is empty or the field is unknown. Throws ArgumentException when the field
			// belongs to another record type or has no record number.
			get
			{
				if (Validation.IsEmpty)
					return null;

				var fieldValidation = this.Validation[recordType, mnemonic];
				if (string.IsNullOrEmpty(fieldValidation?.Field))
					return null;

				if (fieldValidation.ParentValidation.RecordType != recordType)
					throw new ArgumentException("The record type was invalid");

				var recordNumber = GetRecordNumber(fieldValidation);
				if (!recordNumber.HasValue)
					throw new ArgumentException("The record number was null");

				return this[recordType, recordIndex, recordNumber.Value, row, column];
			}
			// Same checks as the getter, except that empty validation throws and an unknown field
			// is ignored.
			set
			{
				if (Validation.IsEmpty)
					throw new ArgumentException("The validation file was not loaded.");

				var fieldValidation = this.Validation[recordType, mnemonic];
				if (fieldValidation == null || string.IsNullOrEmpty(fieldValidation.Field))
					return;

				if (fieldValidation.ParentValidation.RecordType != recordType)
					throw new ArgumentException("The record type was invalid");

				var recordNumber = GetRecordNumber(fieldValidation);
				if (!recordNumber.HasValue)
					throw new ArgumentException("The record number was null");

				this[recordType, recordIndex, recordNumber.Value, row, column] = value;
			}
		}

		/// <summary>
		/// Returns the value of a field in the specified record for the record index.
		/// </summary>
		public string this[RecordType recordType, int recordIndex, string mnemonic, int row, string subMnemonic]
		{
			// Adds the column-name lookup to the mnemonic lookup. The column is resolved before
			// the record-type check, so a column without a number returns null even for a
			// mismatched type.
			get
			{
				if (Validation.IsEmpty)
					return null;

				var columnNumber = 0;

				var fieldValidation = this.Validation[recordType, mnemonic];
				if (string.IsNullOrEmpty(fieldValidation?.Field))
					return null;

				var columnValidation = this.Validation[recordType, mnemonic, subMnemonic];
				if (columnValidation != null)
				{
					if (!columnValidation.ColumnNumber.HasValue)
						return null;

					columnNumber = columnValidation.ColumnNumber.Value;
				}

				if (fieldValidation.ParentValidation.RecordType != recordType)
					throw new ArgumentException("The record type was invalid");

				var recordNumber = GetRecordNumber(fieldValidation);
				if (!recordNumber.HasValue)
					throw new ArgumentException("The record number was null");

				return this[recordType, recordIndex, recordNumber.Value, row, columnNumber];
			}
			// Write counterpart of the getter above; a column without a number throws from
			// ColumnNumber.Value.
			set
			{
				if (Validation.IsEmpty)
					throw new ArgumentException("The validation file was not loaded.");

				var columnNumber = 0;

				var fieldValidation = this.Validation[recordType, mnemonic];
				if (fieldValidation == null || string.IsNullOrEmpty(fieldValidation.Field))
					return;

				var columnValidation = this.Validation[recordType, mnemonic, subMnemonic];
				if (columnValidation != null)
					columnNumber = columnValidation.ColumnNumber.Value;

				if (fieldValidation.ParentValidation.RecordType != recordType)
					throw new ArgumentException("The record type was invalid");

				var recordNumber = GetRecordNumber(fieldValidation);
				if (!recordNumber.HasValue)
					throw new ArgumentException("The record number was null");

				this[recordType, recordIndex, recordNumber.Value, row, columnNumber] = value;
			}
		}

		/// <summary>
		/// Returns the value of a field in the specified record for the record index.
		/// </summary>
		public string this[RecordType recordType, int recordIndex, int fieldNumber, int row, int column]
		{
			// All named indexers end here. Returns null when the occurrence is null, recordIndex
			// is past its record count, or GetField finds no field. A record type that was never
			// registered throws KeyNotFoundException from the list indexer.
			get
			{
				if (this[recordType] == null)
					return null;

				Abstract.IOccurrence occurrence = this[recordType];
				if (occurrence.Count <= recordIndex)
					return null;

				return occurrence[recordIndex].GetField(fieldNumber)?[row, column];

			}
			set
			{
				// Writes to a read-only file are dropped silently.
				if (IsReadOnly)
					return;

				var recordValidation = Validation[recordType];
				var fieldValidation = Validation[recordType, fieldNumber];
				// SingleOrDefault throws if two column validations of the field share this column
				// number.
				var columnValidation = fieldValidation?.Columns?.SingleOrDefault(x => x.ColumnNumber == column);

				// && binds tighter than ||, so text is upper-cased when the record asks for it and
				// the column does not set UpperCase false, or when the column sets it true.
				// Example: record true with column null gives upper case, record true with column
				// false leaves the text as is, and record null with column true gives upper case.
				if (recordValidation?.UpperCase == true && (columnValidation == null || columnValidation.UpperCase != false) ||
					columnValidation?.UpperCase == true)
					value = value?.ToUpper();

				var field = this[recordType][recordIndex].AddField(fieldNumber);
				var currentValue = field[row, column];

				// An unchanged value returns before the hooks, the event and IsDirty. The
				// comparison runs before BaseOnBeforeValueChanged, which may still rewrite value
				// through ref.
				if (value == currentValue)
					return;

				columnValidation?.BaseOnBeforeValueChanged(ref value);

				field[row, column] = value;

				// The after hook receives the new and the old value. ValueChanged is raised only
				// when the column has a validation entry.
				columnValidation?.BaseOnValueChanged(value, currentValue);

				if (columnValidation != null)
					OnValueChanged(fieldValidation.Field, row, columnValidation.Column, value);

				// Any real change marks the file dirty.
				IsDirty = true;
			}
		}

		#endregion

		#region Events

		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		public virtual void OnValueChanged(string field, int row, string column, string value)
		{
			try
			{
				// Handler exceptions are swallowed so a failing subscriber cannot break a field
				// write. A throwing handler still stops the later handlers in the invocation list.
				ValueChanged?.Invoke(this, new ValueChangedEventArgs(field, row, column, value));
			}
			catch
			{
				// ignore
			}
		}

		#endregion

		static int? GetRecordNumber(Serialization.FieldValidation validation)
		{
			return validation?.RecordNumber;
		}

		internal void UpdateCNT()
		{
			Transactions.CNT?.Update();
		}

		#region File methods

		public void Close()
		{
			// Empties every occurrence, including the transaction and demographics records. It
			// also drops the cached typed wrappers so they are rebuilt over the next records.
			foreach (var item in this)
				item.Value.Clear();

			_type01Transaction = null;
			_type02Demographic = null;
		}

		public void Dispose()
		{
			Close();
		}

		public void Read()
		{
			Read(FileName);
		}

		public void Read(string fileName)
		{
			// FileName is set before reading, so it changes even when the read fails.
			FileName = fileName;
			var data = IOFile.ReadAllBytes(fileName);
			Deserialize(data);
		}

		public async Task ReadAsync(string pathName)
		{
			FileName = pathName;
			var data = await IOFile.ReadAllBytesAsync(pathName);
			Deserialize(data);
		}

		public void Save()
		{
			Save(FileName);
		}

		public void Save(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException(fileName);

			var data = Serialize();

			IOFile.WriteAllBytes(fileName, data);
		}

		public async Task SaveAsync()
		{
			await SaveAsync(FileName);
		}

		public async Task SaveAsync(string fileName)
		{
			var data = Serialize();

			// FileMode.Create overwrites an existing file; unlike Save, there is no empty-name
			// check here.
			using var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true);
			await stream.WriteAsync(data, 0, data.Length);
		}

		#endregion

		#region seriailzation methods

		public void Deserialize(byte[] data)
		{
			// Existing records, including the two that a new file starts with, are removed first.
			Close();

			int pointer = 0;

			// pointer is a byte offset passed through every occurrence's Deserialize, and each
			// call advances it past what it read. This Type-1 read is outside the try, so its
			// failures propagate.
			Transactions.Deserialize(data, ref pointer);

			var transactionRecord = Transactions.CNT.Content;

			// Entry 0 is skipped because the transaction record has just been read; each later
			// entry names the type of the next record. Example: entries for types 1, 2, 4, 4 read
			// one demographics record and then two Type-4 records.
			int i = 1;

			try
			{
				while (i < transactionRecord.Count)
				{
					var recordTypeOrdinal = transactionRecord[i++].RecordType;

					// An unregistered record type ends the loop and keeps what was already read.
					if (!TryGetValue(recordTypeOrdinal, out var occurrence))
						break;

					try
					{
						occurrence.Deserialize(data, ref pointer);
					}
					catch (Exception)
					{
						// A failure inside one record stops the read but keeps the earlier
						// records, and CNT is still refreshed before returning.
						Transactions.CNT.Update();
						return;
					}

					// Stops once all bytes are consumed, even if CNT lists more records.
					if (pointer >= data.Length)
						break;
				}

				Transactions.CNT.Update();
			}
			catch (InvalidOperationException)
			{
				// An InvalidOperationException anywhere else in the loop discards everything read.
				Close();
			}
		}

		public void DeserializeDemographics(byte[] data)
		{
			Close();

			int pointer = 0;

			Transactions.Deserialize(data, ref pointer);

			var transactionRecord = Transactions.CNT.Content;

			int i = 1;

			try
			{
				while (i < transactionRecord.Count)
				{
					var recordTypeOrdinal = transactionRecord[i++].RecordType;
					// Stops at the first entry that is neither transaction nor demographics, so
					// only the leading records of those types are loaded. Here a record failure
					// propagates unless it is an InvalidOperationException.
					if (recordTypeOrdinal != RecordType.Demographics && recordTypeOrdinal != RecordType.Transaction)
						break;

					var occurrence = this[recordTypeOrdinal];
					occurrence.Deserialize(data, ref pointer);

					if (pointer >= data.Length)
						break;
				}

				Transactions.CNT.Update();
			}
			catch (InvalidOperationException)
			{
				Close();
			}
		}
		public byte[] Serialize()
		{
			// CNT is refreshed from the current records before anything is written.
			UpdateCNT();
			var result = new List<byte>();

			// Records are written in ascending record-type order. A registered key outside this
			// list throws InvalidOperationException.
			foreach (var keyValuePair in this.OrderBy(x => x.Key))
			{
				switch (keyValuePair.Key)
				{
					case RecordType.Transaction:
					case RecordType.Demographics:
					case RecordType.FingerprintsType4:
					case RecordType.FingerprintsType7:
					case RecordType.Signature:
					case RecordType.Photograph:
					case RecordType.FingerprintsType14:
					case RecordType.Palms:
					case RecordType.UserDefined:
					case RecordType.Irises:
					case RecordType.SourceRepresentation:
						keyValuePair.Value.Serialize(result);
						break;
					default:
						throw new InvalidOperationException("This record type does not yet support serialization.");
				}
			}


			return result.ToArray();
		}

		public byte[] SerializeDemographic()
		{
			// Only transaction and demographics records are written; other occurrences are skipped
			// without error.
			UpdateCNT();
			var result = new List<byte>();

			foreach (var keyValuePair in this.OrderBy(x => x.Key))
			{
				switch (keyValuePair.Key)
				{
					case RecordType.Transaction:
					case RecordType.Demographics:
						keyValuePair.Value.Serialize(result);
						break;
				}
			}

			return result.ToArray();
		}

		public byte[] SerializeWithoutFingerprints()
		{
			UpdateCNT();
			var result = new List<byte>();

			foreach (var keyValuePair in this.OrderBy(x => x.Key))
			{
				switch (keyValuePair.Key)
				{
					case RecordType.Transaction:
					case RecordType.Demographics:
					case RecordType.Signature:
					case RecordType.Photograph:
						keyValuePair.Value.Serialize(result);
						break;
				}
			}

			return result.ToArray();
		}

		#endregion
		#region Clone methods

		public EftsFile CloneDemographic()
		{
			// The copy is made through the serialized bytes, so its records are separate objects.
			// It is built with null Parameters and then given this file's Validation object.
			return new EftsFile(SerializeDemographic()) { Validation = this.Validation };
		}

		public EftsFile Clone()
		{
			return new EftsFile(Serialize()) { Validation = this.Validation };
		}

		#endregion
		#region Get and Set methods

		public Standard.Field GetFieldTable<F>() where F : Serialization.FieldValidation
		{
			// Null when Validation has no validation of type F; otherwise the field of record 0,
			// looked up by record type and field number.
			var validation = Validation.GetField<F>();
			if (validation is null)
				return null;

			return this[validation.RecordType, validation.RecordNumber.Value];
		}

		public string GetField<F>(int row = 0, int col = 0) where F : Serialization.FieldValidation
		{
			var validation = Validation.GetField<F>();
			if (validation is null)
				return null;

			// The value is read through the validation object, not through this file's indexers.
			return validation.Get(row, col);
		}

		public string GetColumn<C>(int row = 0) where C : Serialization.ColumnValidation
		{
			var validation = Validation.GetColumn<C>();

			if (validation is null)
				return default;

			return validation.Get(row);
		}

		/// <summary>
		/// Reads row 0 of the field's first column and parses it exactly with that column's
		/// DateFormat in the invariant culture. A missing validation or unparsable text gives null.
		/// </summary>
		public DateTime? GetDateField<F>() where F : Serialization.FieldValidation
		{
			var validation = Validation.GetFirstColumn<F>();

			if (validation is null)
				return default;

			if (DateTime.TryParseExact(validation.Get(0), validation.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
				return dateTime;

			return null;
		}

		public short? GetShortField<F>() where F : Serialization.FieldValidation
		{
			var validation = Validation.GetFirstColumn<F>();

			if (validation is null)
				return default;

			if (short.TryParse(validation.Get(0), out short result))
				return result;

			return null;
		}

		/// <summary>
		/// Null for a missing validation or for text that int.TryParse rejects.
		/// </summary>
		public int? GetIntField<F>() where F : Serialization.FieldValidation
		{
			var validation = Validation.GetFirstColumn<F>();

			if (validation is null)
				return default;

			if (int.TryParse(validation.Get(0), out int result))
				return result;

			return null;
		}

		public void SetField<F>(DateTime? dateTime, int row = 0, int col = 0) where F : Serialization.FieldValidation
		{
			// A null date clears the whole field instead of writing an empty value.
			if (!dateTime.HasValue)
			{
				ClearField<F>();
				return;
			}

			SetField<F>(dateTime.Value, row, col);
		}

		public void SetField<F>(DateTime value, int row = 0, int col = 0) where F : Serialization.FieldValidation
		{
			var validation = Validation.GetFirstColumn<F>();
			if (validation is null)
				return;

			// The date is formatted with the first column's DateFormat, then written through the
			// field validation at row and col.
			SetField<F>(value.ToString(validation.DateFormat), row, col);
		}

		public void SetField<F>(string value, int row = 0, int col = 0) where F : Serialization.FieldValidation
		{
			var validation = Validation.GetField<F>();
			if (validation is null)
				return;

			validation.Set(value, row, col);
		}

		public void ClearField<F>() where F : Serialization.FieldValidation
		{
			GetFieldTable<F>()?.Clear();
		}

		public void SetColumn<C>(char value, int row = 0) where C : Serialization.ColumnValidation
		{
			SetColumn<C>(value.ToString(), row);
		}

		public void SetColumn<C>(string value, int row = 0) where C : Serialization.ColumnValidation
		{
			var validation = Validation.GetColumn<C>();

			if (validation is null)
				return;

			validation.Set(value, row);
		}

		public void SetColumn<C>(DateTime value, int row = 0) where C : Serialization.ColumnValidation
		{
			var validation = Validation.GetColumn<C>();

			if (validation is null)
				return;

			validation.Set(value.ToString(validation.DateFormat), row);
		}

		public bool RemoveField<F>() where F : Serialization.FieldValidation
		{
			var validation = Validation.GetField<F>();

			if (validation is null)
				return false;

			// Removes the field from record 0 only and returns whether it was there.
			return this[validation.RecordType][0].Remove(validation.RecordNumber.Value);
		}

		public bool RemoveColumn<C>(int row = 0) where C : Serialization.ColumnValidation
		{
			var columnValidation = Validation.GetColumn<C>();
			var fieldValidation = columnValidation.ParentValidation;
			var recordNumber = fieldValidation.RecordNumber.Value;

			if (!this[fieldValidation.RecordType][0].TryGetValue(recordNumber, out var field))
				return false;

			var subField = field[row];

			// The column's position in the field's column list is used as the information-item
			// index within the subfield at row.
			var index = fieldValidation.Columns.IndexOf(columnValidation);

			if (!subField.TryGetInformationItem(index, out var informationItem))
				return false;

			return subField.Remove(informationItem);
		}

		#endregion
		#region Defaults

		public void LoadDefaults(RecordType recordType)
		{
			var recordValidation = Validation[recordType];
			if (recordValidation == null)
				return;

			foreach (var fieldValidation in recordValidation.FieldValidations.Select(x => x.Value))
			{
				if (fieldValidation.Columns.Count > 0)
				{
					foreach (var columnValidation in fieldValidation.Columns)
					{
						if (!string.IsNullOrEmpty(columnValidation.Default))
						{
							// A column with a default but no name cannot be addressed by name, so
							// the load stops here.
							if (string.IsNullOrEmpty(columnValidation.Column))
								throw new InvalidOperationException($"Column name is required for {recordType} {fieldValidation.Field}.");

							// Defaults go to row 0 through the name-based indexer, so
							// upper-casing, hooks and IsDirty all apply. The literal @UtcNow is
							// replaced by the current UTC time in the column's DateFormat.
							this[recordType, fieldValidation.Field, 0, columnValidation.Column] = columnValidation.Default == "@UtcNow" ? DateTime.UtcNow.ToString(columnValidation.DateFormat) : columnValidation.Default;
						}
					}
				}
			}
		}

		#endregion
		public RecordType GetRecordType(string field)
		{
			if (Validation.IsEmpty)
				return RecordType.None;

			var fieldValidation = Validation[field];

			if (fieldValidation == null)
				return RecordType.None;

			// ParentValidation.RecordType.Value throws when the parent has no record type.
			return fieldValidation.ParentValidation.RecordType.Value;
		}

	}
}
