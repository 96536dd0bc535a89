/*
 * Defines the LEN field of palm records, record number 1, as one column of class "N" with 4 to 8
 * characters. Its name and description come from resources, and no value list is set.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class LEN : FieldValidation
{
	public LEN()
	{
		Field = "LEN";
		RecordType = RecordType.Palms;
		RecordNumber = 1;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "LEN";

			Name = Properties.Efts.Type15_LEN_Name;

			CharType = "N";
			Length = new MinMax(4, 8);
			Description = Properties.Efts.Type15_LEN_Description;
		}
	}
}
