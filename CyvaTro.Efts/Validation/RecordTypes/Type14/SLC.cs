using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the SLC validation data set.
	/// </summary>
	public class SLC : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SLC" /> class.
		/// </summary>
		public SLC()
		{
			Field = "SLC";
			RecordType = RecordType.FingerprintsType14;
			RecordNumber = 8;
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
			/// Initializes a new instance of the <see cref="SLC.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "SLC";
				Name = Efts.Type14_SLC_Name;
				CharType = "N";
				Description = Efts.Type14_SLC_Description;
				// The required list is built separately and attached to Values only after all keys
				// have been added.
				Serialization.AllowableValues allowableValues = new()
				{
					Required = true,
					Sorted = false,
					ShowKeyValue = false
				};
				AllowableValueCollection allowableValuesCol = [];
				// Keys 0, 1 and 2 are the only listed values, and each resource suffix equals its
				// key.
				allowableValuesCol.Add(["0", Efts.Type14_SLC_Values_0]);
				allowableValuesCol.Add(["1", Efts.Type14_SLC_Values_1]);
				allowableValuesCol.Add(["2", Efts.Type14_SLC_Values_2]);
				allowableValues.AllowableValueCollection = allowableValuesCol;
				Values = allowableValues;
			}
		}
	}
}
