using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the POS validation data set.
	/// </summary>
	public class POS : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="POS" /> class.
		/// </summary>
		public POS()
		{
			// POS column has allowable values    
			Field = "POS";
			RecordType = RecordType.Photograph;
			// No two Type10 fields in this set share a record number; 20 sits beside POA's 21 and
			// PXS's 22.
			RecordNumber = 20;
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
			/// Initializes a new instance of the <see cref="POS.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "POS";
				Name = Efts.Type10_POS_Name;
				Description = Efts.Type10_POS_Description;
				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];
				// No CharType or Length is set on this column, so these four single-letter codes
				// are the only restriction it carries here.
				allowableValuesCol.Add(["F", Efts.Type10_POS_Values_0]);
				allowableValuesCol.Add(["R", Efts.Type10_POS_Values_1]);
				allowableValuesCol.Add(["L", Efts.Type10_POS_Values_2]);
				allowableValuesCol.Add(["A", Efts.Type10_POS_Values_3]);
				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
