using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the TVPS validation data set.
	/// </summary>
	public class TVPS : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TVPS" /> class.
		/// </summary>
		public TVPS()
		{
			// TVPS mirrors THPS apart from its field name, number and resources.
			Field = "TVPS";
			RecordType = RecordType.FingerprintsType14;
			RecordNumber = 10;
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
			/// Initializes a new instance of the <see cref="TVPS.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "TVPS";
				Name = Efts.Type14_TVPS_Name;
				CharType = "N";
				// Two to five digits, the same bound as THPS: 10 fits, and 100000 is one digit too
				// long.
				Length = new MinMax(2, 5);
				Description = Efts.Type14_TVPS_Description;
			}
		}
	}
}
