using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the IDC validation data set.
	/// </summary>
	public class IDC : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IDC" /> class.
		/// </summary>
		public IDC()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "IDC";
			RecordType = RecordType.Photograph;
			RecordNumber = 2;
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
			/// Initializes a new instance of the <see cref="IDC.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "IDC";
				Name = Efts.Type10_IDC_Name;
				CharType = "N";
				// One or two characters, the same range the Type14 IDC field uses.
				Length = new MinMax(1, 2);
				Description = Efts.Type10_IDC_Description;
			}
		}
	}
}
