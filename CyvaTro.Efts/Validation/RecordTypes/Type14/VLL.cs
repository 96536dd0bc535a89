using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the VLL validation data set.
	/// </summary>
	public class VLL : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VLL" /> class.
		/// </summary>
		public VLL()
		{
			Field = "VLL";
			RecordType = RecordType.FingerprintsType14;
			// Registers a single column named after the field, so VLL holds one value.
			RecordNumber = 7;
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
			/// Initializes a new instance of the <see cref="VLL.Column" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public Column(FieldValidation parent) : base(parent, null)
			{
				Column = "VLL";
				Name = Efts.Type14_VLL_Name;
				CharType = "N";
				// Three to five digits, one digit more at the minimum than THPS and TVPS: 100
				// fits, 99 is too short.
				Length = new MinMax(3, 5);
				Description = Efts.Type14_VLL_Description;
			}
		}
	}
}
