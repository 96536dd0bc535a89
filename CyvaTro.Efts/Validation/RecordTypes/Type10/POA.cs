using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the POA validation data set.
	/// </summary>
	public class POA : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="POA" /> class.
		/// </summary>
		public POA()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "POA";
			RecordType = RecordType.Photograph;
			RecordNumber = 21;
			ColumnValidationCollection columns = [];
			// Field, RecordType and RecordNumber are set before the column is created, so the
			// parent already holds them.
			columns.Add(new Column(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the Column validation data set.
		/// </summary>
		public class Column : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="POA.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "POA";
				Name = Efts.Type10_POA_Name;
				CharType = "NS";
				// The dash is the only character listed in SpecialChars, paired with CharType NS;
				// permitting another symbol means extending this string.
				SpecialChars = "-";
				Length = new MinMax(1, 4);
				Description = Efts.Type10_POA_Description;
			}
		}
	}
}
