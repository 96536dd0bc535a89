/*
 * Declares the VLL field of an Irises record at RecordNumber 7 as one numeric column of 3 to 5
 * characters, with no default and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class VLL : FieldValidation
  {
    public VLL() : base()        
    {
			this.Field = "VLL";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 7;

      var columns = new ColumnValidationCollection();

      columns.Add(new VLL.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "VLL";

				this.Name = Efts.Validation.Properties.Efts.Type17_VLL_Name;

				this.CharType = "N";

				// These are the same bounds as HLL: "100" (3 digits) fits and "12345" (5 digits)
				// fits, while "99" is too short.
				this.Length = new MinMax(3, 5);

				this.Description = Efts.Validation.Properties.Efts.Type17_VLL_Description;
      }
    }
  }
}
