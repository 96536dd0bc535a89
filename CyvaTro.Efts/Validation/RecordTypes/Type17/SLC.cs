/*
 * Declares the SLC field of an Irises record at RecordNumber 8 as one required numeric column
 * limited to "0", "1" and "2". The description for each code comes from the Properties.Efts
 * resources.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class SLC : FieldValidation
  {
    public SLC() : base()        
    {
			this.Field = "SLC";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 8;

      var columns = new ColumnValidationCollection();

      columns.Add(new SLC.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "SLC";

				this.Name = Efts.Validation.Properties.Efts.Type17_SLC_Name;

				// As with ELR, no Length range is set, and each allowed code is a single digit.
				this.CharType = "N";

				this.Description = Efts.Validation.Properties.Efts.Type17_SLC_Description;

        // These are the same three codes the ELR field lists, but each takes its own Type17_SLC
        // description text.
        this.Values = new Serialization.AllowableValues {

          Required = true,
          Sorted = false,

          ShowKeyValue = false,

          AllowableValueCollection = new AllowableValueCollection
          {
            new AllowableValueLine("0", Efts.Validation.Properties.Efts.Type17_SLC_Values_0),
            new AllowableValueLine("1", Efts.Validation.Properties.Efts.Type17_SLC_Values_1),
            new AllowableValueLine("2", Efts.Validation.Properties.Efts.Type17_SLC_Values_2),
          }
        };
      }
    }
  }
}
