/*
 * Defines the IDC field of palm records: one column of class "N", 1 to 2 characters long, named
 * and described from resources. The field constructor wraps the column in a collection with the
 * field as its parent.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class IDC : FieldValidation
{
	public IDC()
	{
		Field = "IDC";
		RecordType = RecordType.Palms;
		RecordNumber = 2;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "IDC";

			Name = Properties.Efts.Type15_IDC_Name;

			CharType = "N";
			Length = new MinMax(1, 2);
			Description = Properties.Efts.Type15_IDC_Description;
		}
	}
}
