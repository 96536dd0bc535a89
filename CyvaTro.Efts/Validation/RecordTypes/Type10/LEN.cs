using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the LEN validation data set.
	/// </summary>
	public class LEN : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LEN" /> class.
		/// </summary>
		public LEN()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "LEN";
			RecordType = RecordType.Photograph;
			RecordNumber = 1;
			ColumnValidationCollection columns = [];
			// Field, RecordType and RecordNumber are set before the column is created, so the
			// parent passed to it already holds them.
			columns.Add(new Column(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the Column validation data set.
		/// </summary>
		public class Column : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="LEN.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "LEN";
				Name = Efts.Type10_LEN_Name;
				CharType = "N";
				// Only CharType and this four-to-eight range are set; no allowable values list
				// restricts the content further.
				Length = new MinMax(4, 8);
				Description = Efts.Type10_LEN_Description;
			}
		}
	}
}
