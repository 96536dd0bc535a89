/*
 * Defines the MMS field of palm records as three "ANS" columns, MAK, MOD and SER, each 1 to 50
 * characters. The field constructor adds them in that order with itself as parent. Unlike the
 * single-column fields, the name and description sit on the field, and each column carries only
 * its own name.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class MMS : FieldValidation
{
	public MMS()
	{
		Field = "MMS";
		RecordType = RecordType.Palms;
		RecordNumber = 904;

		Name = Properties.Efts.Type15_MMS_Name;

		Description = Properties.Efts.Type15_MMS_Description;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new MAK(this));
		columns.Add(new MOD(this));
		columns.Add(new SER(this));
		Columns = columns;
	}

	public class MAK : ColumnValidation
	{
		public MAK(FieldValidation parent) : base(parent)
		{
			Column = "MAK";

			Name = Properties.Efts.Type15_MMS_MAK_Name;

			CharType = "ANS";
			Length = new MinMax(1, 50);
		}
	}

	public class MOD : ColumnValidation
	{
		public MOD(FieldValidation parent) : base(parent)
		{
			Column = "MOD";

			Name = Properties.Efts.Type15_MMS_MOD_Name;

			CharType = "ANS";
			Length = new MinMax(1, 50);
		}
	}

	public class SER : ColumnValidation
	{
		public SER(FieldValidation parent) : base(parent)
		{
			Column = "SER";

			Name = Properties.Efts.Type15_MMS_SER_Name;

			CharType = "ANS";
			Length = new MinMax(1, 50);
		}
	}
}
