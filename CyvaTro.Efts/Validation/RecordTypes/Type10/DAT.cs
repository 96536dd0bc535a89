using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the DAT validation data set.
	/// </summary>
	public class DAT : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DAT" /> class.
		/// </summary>
		public DAT()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "DAT";
			RecordType = RecordType.Photograph;
			// 999 stands apart from the low record numbers used by the other fields of this record
			// type.
			RecordNumber = 999;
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
			/// Initializes a new instance of the <see cref="DAT.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "DAT";
				Name = Efts.Type10_DAT_Name;
				CharType = "N";
				// Only a single bound is passed to MinMax here, unlike the two-bound ranges of the
				// other fields, and no allowable values are attached.
				Length = new MinMax(1);
				Description = Efts.Type10_DAT_Description;
			}
		}
	}
}
