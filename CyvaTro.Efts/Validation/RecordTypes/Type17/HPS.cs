/*
 * Declares the HPS field of an Irises record at RecordNumber 9 as one numeric column of 2 to 5
 * characters, with no default and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class HPS : FieldValidation
  {
    public HPS() : base()        
    {
			this.Field = "HPS";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 9;

      var columns = new ColumnValidationCollection();

      columns.Add(new HPS.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "HPS";

				this.Name = Efts.Validation.Properties.Efts.Type17_HPS_Name;

				this.CharType = "N";

				// "10" (2 digits) and "12345" (5 digits) lie within the bounds, while "7" and
				// "123456" do not. VPS uses the same range.
				this.Length = new MinMax(2, 5);

				this.Description = Efts.Validation.Properties.Efts.Type17_HPS_Description;
      }
    }
  }
}
