/*
 * Defines the IDC field of an Irises record at RecordNumber 2 as one numeric column of 1 or 2
 * characters, with no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class IDC : FieldValidation
  {
    public IDC() : base()        
    {
			this.Field = "IDC";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 2;

      var columns = new ColumnValidationCollection();

      columns.Add(new IDC.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "IDC";

				this.Name = Efts.Validation.Properties.Efts.Type17_IDC_Name;

				this.CharType = "N";

				// With these bounds, "0" through "99" fit, while a three-digit value such as "100"
				// is too long.
				this.Length = new MinMax(1, 2);

				this.Description = Efts.Validation.Properties.Efts.Type17_IDC_Description;
      }
    }
  }
}
