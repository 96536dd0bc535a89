using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the CGA validation data set.
	/// </summary>
	public class CGA : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CGA" /> class.
		/// </summary>
		public CGA()
		{
			Field = "CGA";
			RecordType = RecordType.Photograph;
			// Field 11 of the Photograph record type.
			RecordNumber = 11;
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
			/// Initializes a new instance of the <see cref="CGA.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "CGA";
				Name = Efts.Type10_CGA_Name;
				// CharType wasn't specified for this field, but it seems from the allowable values to be AN; maybe not all capital spaces and dash

				// Length specified in FBI specification is 4 min, 5 max; however, length sees to be 6 for all test data provided by FBI                  
				Length = new MinMax(4, 6);
				Description = Efts.Type10_CGA_Description;

				// Required is set and only the three codes below are listed, so any other value is
				// outside the list.
				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];
				// Value NONE means no compression.  It must be uncompressed pixel order (the default)
				allowableValuesCol.Add(["NONE", Efts.Type10_CGA_Values_0]);
				// JPEGB and JPEGL are five characters and NONE is four, so all three fall inside
				// the length range of 4 to 6.
				allowableValuesCol.Add(["JPEGB", Efts.Type10_CGA_Values_1]);
				allowableValuesCol.Add(["JPEGL", Efts.Type10_CGA_Values_2]);

				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
