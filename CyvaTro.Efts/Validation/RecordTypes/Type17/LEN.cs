/*
 * Describes the LEN field of an Irises record at RecordNumber 1, the lowest RecordNumber among the
 * Irises fields here. The field is one numeric column of 4 to 8 characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class LEN : FieldValidation
  {
    public LEN() : base()        
    {
			this.Field = "LEN";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 1;

      var columns = new ColumnValidationCollection();

      columns.Add(new LEN.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "LEN";

				this.Name = Efts.Validation.Properties.Efts.Type17_LEN_Name;

				this.CharType = "N";

				// For example, "1000" (4 digits) and "99999999" (8 digits) lie within the bounds,
				// while "999" is too short.
				this.Length = new MinMax(4, 8);

				this.Description = Efts.Validation.Properties.Efts.Type17_LEN_Description;
      }
    }
  }
}
