/*
 * Registers the DAT field of an Irises record under RecordNumber 999 with a single numeric column
 * and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class DAT : FieldValidation
  {
    public DAT() : base()        
    {
			this.Field = "DAT";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 999;

      var columns = new ColumnValidationCollection();

      columns.Add(new DAT.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "DAT";

				this.Name = Efts.Validation.Properties.Efts.Type17_DAT_Name;

				this.CharType = "N";

				// MinMax is built here from one argument only, unlike the two-bound ranges of the
				// other fields.
				this.Length = new MinMax(1);

				this.Description = Efts.Validation.Properties.Efts.Type17_DAT_Description;
      }
    }
  }
}
