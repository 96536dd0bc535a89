using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the SRC validation data set.
	/// </summary>
	public class SRC : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SRC" /> class.
		/// </summary>
		public SRC()
		{
			// Registers a single column named after the field, so SRC holds one value.
			Field = "SRC";
			RecordType = RecordType.FingerprintsType14;
			RecordNumber = 4;
			ColumnValidationCollection columns = [];
			columns.Add(new Column(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the Column validation data set.
		/// </summary>
		public class Column : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SRC.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "SRC";
				Name = Efts.Type14_SRC_Name;
				CharType = "AN";
				// Alphanumeric with nine to twenty characters: an eight-character value is too
				// short and a twenty-one-character one is too long.
				Length = new MinMax(9, 20);
				Description = Efts.Type14_SRC_Description;
			}
		}
	}
}
