/*
 * Defines the PAP field of palm records as one column of class "N", 2 to 3 characters long, named
 * from resources. Unlike the other single-column fields in these files, it sets no Description.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class PAP : FieldValidation
{
	public PAP()
	{
		Field = "PAP";
		RecordType = RecordType.Palms;
		RecordNumber = 31;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "PAP";

			Name = Properties.Efts.Type15_PAP_Name;

			CharType = "N";
			Length = new MinMax(2, 3);
		}
	}
}
