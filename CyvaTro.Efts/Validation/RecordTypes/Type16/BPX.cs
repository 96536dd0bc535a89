/*
 * Sets up the rule for the BPX field of a UserDefined record at RecordNumber 12. The field has one
 * numeric column, one or two characters long, that must equal one of three listed codes.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
  public class BPX : FieldValidation
  {
    public BPX() : base()        
    {
			this.Field = "BPX";

			this.RecordType = Enums.RecordType.UserDefined;

      this.RecordNumber = 12;

      var columns = new ColumnValidationCollection();

      // The column gets this field as its parent, and the collection is filled before it is
      // assigned to Columns.
      columns.Add(new BPX.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "BPX";

				this.Name = Efts.Validation.Properties.Efts.Type16_BPX_Name;

				this.CharType = "N";

				// Two characters is the width of the longest listed code: "24" has length 2, while
				// "1" and "8" have length 1.
				this.Length = new MinMax(1, 2);

				this.Description = Efts.Validation.Properties.Efts.Type16_BPX_Description;

        this.Values = new Serialization.AllowableValues {

          Required = true,
          Sorted = false,

          ShowKeyValue = false,

          AllowableValueCollection = new AllowableValueCollection
          {
            new AllowableValueLine("1", Efts.Validation.Properties.Efts.Type16_BPX_Values_0),
            new AllowableValueLine("8", Efts.Validation.Properties.Efts.Type16_BPX_Values_1),
            new AllowableValueLine("24", Efts.Validation.Properties.Efts.Type16_BPX_Values_2),
          }
        };
      }
    }
  }
}
