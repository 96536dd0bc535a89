using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the PXS validation data set.
	/// </summary>
	public class PXS : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PXS" /> class.
		/// </summary>
		public PXS()
		{
			// PXS column has allowable values    
			Field = "PXS";
			RecordType = RecordType.Photograph;
			RecordNumber = 22;
			ColumnValidationCollection columns = [];
			// Exactly one column is added, and it shares the code PXS with the Field set above.
			columns.Add(new Column(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the Column validation data set.
		/// </summary>
		public class Column : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="PXS.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "PXS";
				Name = Efts.Type10_PXS_Name;
				Description = Efts.Type10_PXS_Description;
				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];
				// Codes range from three characters (HAT) to eight (PHYSICAL); with no Length or
				// CharType set, nothing else on this column bounds their size, so a new code can
				// be added here alone.
				allowableValuesCol.Add(["GLASSES", Efts.Type10_PXS_Values_0]);
				allowableValuesCol.Add(["HAT", Efts.Type10_PXS_Values_1]);
				allowableValuesCol.Add(["SCARF", Efts.Type10_PXS_Values_2]);
				allowableValuesCol.Add(["PHYSICAL", Efts.Type10_PXS_Values_3]);
				allowableValuesCol.Add(["OTHER", Efts.Type10_PXS_Values_4]);
				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
