/*
 * Defines the HAS field of palm records as one column of class "AN" whose length is a single-value
 * MinMax of 64. Its name and description come from resources, and it has no allowable-value list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class HAS : FieldValidation
{
	public HAS()
	{
		Field = "HAS";
		RecordType = RecordType.Palms;
		RecordNumber = 996;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent)
		{
			Column = "HAS";

			Name = Properties.Efts.Type15_HAS_Name;

			CharType = "AN";
			Length = new MinMax(64);
			Description = Properties.Efts.Type15_HAS_Description;
		}
	}
}
