/*
 * Sets up the ICD field of an Irises record at RecordNumber 5 as one column of character type "D".
 * Its default is the literal token "@Today" rather than a fixed value.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class ICD : FieldValidation
  {
    public ICD() : base()        
    {
			this.Field = "ICD";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 5;

      var columns = new ColumnValidationCollection();

      columns.Add(new ICD.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "ICD";

				this.Name = Efts.Validation.Properties.Efts.Type17_ICD_Name;

				this.Default = "@Today";

				// No Length range is set for this column; only the character type and the default
				// are given.
				this.CharType = "D";

				this.Description = Efts.Validation.Properties.Efts.Type17_ICD_Description;
      }
    }
  }
}
