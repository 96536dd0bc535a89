/*
 * Defines the SRC field of an Irises record at RecordNumber 4 as one alphanumeric column of 9 to
 * 20 characters, with no default and no allowed-value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class SRC : FieldValidation
  {
    public SRC() : base()        
    {
			this.Field = "SRC";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 4;

      var columns = new ColumnValidationCollection();

      columns.Add(new SRC.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "SRC";

				this.Name = Efts.Validation.Properties.Efts.Type17_SRC_Name;

				this.CharType = "AN";

				// The 9-character minimum is the highest lower bound of any field here, so an
				// 8-character value falls outside it.
				this.Length = new MinMax(9, 20);

				this.Description = Efts.Validation.Properties.Efts.Type17_SRC_Description;
      }
    }
  }
}
