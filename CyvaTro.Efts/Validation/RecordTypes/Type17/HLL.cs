/*
 * Declares the HLL field of an Irises record at RecordNumber 6 as one numeric column of 3 to 5
 * characters, with no default and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class HLL : FieldValidation
  {
    public HLL() : base()        
    {
			this.Field = "HLL";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 6;

      var columns = new ColumnValidationCollection();

      columns.Add(new HLL.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "HLL";

				this.Name = Efts.Validation.Properties.Efts.Type17_HLL_Name;

				this.CharType = "N";

				// A value of 3, 4 or 5 digits lies within these bounds, while "99", at 2 digits,
				// falls below them. VLL uses the same range.
				this.Length = new MinMax(3, 5);

				this.Description = Efts.Validation.Properties.Efts.Type17_HLL_Description;
      }
    }
  }
}
