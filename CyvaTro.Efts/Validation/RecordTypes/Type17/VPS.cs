/*
 * Declares the VPS field of an Irises record at RecordNumber 10 as one numeric column of 2 to 5
 * characters, with no default and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class VPS : FieldValidation
  {
    public VPS() : base()        
    {
			this.Field = "VPS";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 10;

      var columns = new ColumnValidationCollection();

      columns.Add(new VPS.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "VPS";

				this.Name = Efts.Validation.Properties.Efts.Type17_VPS_Name;

				this.CharType = "N";

				// These are the same bounds as HPS: "10" and "12345" lie within them, while "7"
				// and "123456" do not.
				this.Length = new MinMax(2, 5);

				this.Description = Efts.Validation.Properties.Efts.Type17_VPS_Description;
      }
    }
  }
}
