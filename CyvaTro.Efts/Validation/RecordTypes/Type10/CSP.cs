using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the CSP validation data set.
	/// </summary>
	public class CSP : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CSP" /> class.
		/// </summary>
		public CSP()
		{
			Field = "CSP";
			RecordType = RecordType.Photograph;
			RecordNumber = 12;
			// The field holds exactly one column, built with this instance as its parent after
			// Field, RecordType and RecordNumber are already set.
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
			/// Initializes a new instance of the <see cref="CSP.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "CSP";
				Name = Efts.Type10_CSP_Name;
				// CharType wasn't specified for this field, but it seems from the allowable values to be AN; maybe not all capital spaces and dash

				Length = new MinMax(3, 4);
				Description = Efts.Type10_CSP_Description;

				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];

				// Codes run from three characters (YCC, RGB) to four (GRAY, SRGB), matching the 3
				// to 4 Length set above; a longer code needs Length widened as well.
				allowableValuesCol.Add(["YCC", Efts.Type10_CSP_Values_0]);
				allowableValuesCol.Add(["GRAY", Efts.Type10_CSP_Values_1]);
				allowableValuesCol.Add(["RGB", Efts.Type10_CSP_Values_2]);
				allowableValuesCol.Add(["SRGB", Efts.Type10_CSP_Values_3]);

				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
