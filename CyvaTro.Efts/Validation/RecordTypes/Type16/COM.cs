/*
 * Declares the COM field of a UserDefined record at RecordNumber 20 as one column of character
 * type "ANS", 1 to 126 characters long. It sets no default and no allowed-value list, so type and
 * length are its only settings.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
  public class COM : FieldValidation
  {
    public COM() : base()        
    {
			this.Field = "COM";

			this.RecordType = Enums.RecordType.UserDefined;

      this.RecordNumber = 20;

      var columns = new ColumnValidationCollection();

      columns.Add(new COM.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "COM";

				this.Name = Efts.Validation.Properties.Efts.Type16_COM_Name;

				this.CharType = "ANS";

				this.Length = new MinMax(1, 126);

				this.Description = Efts.Validation.Properties.Efts.Type16_COM_Description;
      }
    }
  }
}
