using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the IMT validation data set.
	/// </summary>
	public class IMT : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IMT" /> class.
		/// </summary>
		public IMT()
		{
			Field = "IMT";
			RecordType = RecordType.Photograph;
			RecordNumber = 3;
			ColumnValidationCollection columns = [];
			// Only one column is added, and the field and its column share the code IMT.
			columns.Add(new Column(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the Column validation data set.
		/// </summary>
		public class Column : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="IMT.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "IMT";
				Name = Efts.Type10_IMT_Name;
				// CharType wasn't specified for this field, but it seems from the allowable values to be AN; maybe not all capital spaces and dash

				Length = new MinMax(4, 6);
				Description = Efts.Type10_IMT_Description;

				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];
				// FACE is the only allowed value, so its four characters sit at the lower end of
				// the 4 to 6 Length set above; no listed entry has five or six characters.
				allowableValuesCol.Add(["FACE", Efts.Type10_IMT_Values_0]);
				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
