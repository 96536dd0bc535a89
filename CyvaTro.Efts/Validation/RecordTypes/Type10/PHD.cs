using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the PHD validation data set.
	/// </summary>
	public class PHD : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PHD" /> class.
		/// </summary>
		public PHD()
		{
			// this field is internal so no ValuesOfInterest or AllowableValues objects
			Field = "PHD";
			RecordType = RecordType.Photograph;
			RecordNumber = 5;
			// Field, RecordType and RecordNumber are set before the column is created, so the
			// parent passed to it already holds them.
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
			/// Initializes a new instance of the <see cref="PHD.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "PHD";
				Name = Efts.Type10_PHD_Name;
				// CharType is D, but unlike Type14 FCD, no DateFormat or Length is set on this
				// column.
				CharType = "D";
				Description = Efts.Type10_PHD_Description;
			}
		}
	}
}
