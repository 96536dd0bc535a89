using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the HLL validation data set.
	/// </summary>
	public class HLL : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HLL" /> class.
		/// </summary>
		public HLL()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "HLL";
			RecordType = RecordType.Photograph;
			RecordNumber = 6;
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
			/// Initializes a new instance of the <see cref="HLL.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "HLL";
				Name = Efts.Type10_HLL_Name;
				CharType = "N";
				// Three to four characters; the Type14 HLL field allows three to five, so the two
				// record types differ here.
				Length = new MinMax(3, 4);
				Description = Efts.Type10_HLL_Description;
			}
		}
	}
}
