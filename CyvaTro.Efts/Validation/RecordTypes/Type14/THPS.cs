using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the THPS validation data set.
	/// </summary>
	public class THPS : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="THPS" /> class.
		/// </summary>
		public THPS()
		{
			// THPS and TVPS have the same shape and differ only in field name, number and
			// resources.
			Field = "THPS";
			RecordType = RecordType.FingerprintsType14;
			RecordNumber = 9;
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
			/// Initializes a new instance of the <see cref="THPS.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "THPS";
				Name = Efts.Type14_THPS_Name;
				CharType = "N";
				// Two to five digits: a single digit such as 7 is too short, and 99999 is the
				// largest value that fits.
				Length = new MinMax(2, 5);
				Description = Efts.Type14_THPS_Description;
			}
		}
	}
}
