/*
 * Defines the HLL field of palm records as one column of class "N", 2 to 5 characters long. Its
 * name and description come from resources, and there is no list of allowed values.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class HLL : FieldValidation
{
	public HLL()
	{
		Field = "HLL";
		RecordType = RecordType.Palms;
		RecordNumber = 6;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "HLL";

			Name = Properties.Efts.Type15_HLL_Name;

			CharType = "N";
			Length = new MinMax(2, 5);
			Description= Properties.Efts.Type15_HLL_Description;
		}
	}
}
