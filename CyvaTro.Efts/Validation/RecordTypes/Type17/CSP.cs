/*
 * Defines the CSP field of an Irises record at RecordNumber 13 as one column whose value must be
 * one of six listed codes, each 3 or 4 characters long. The constructor sets the field's identity,
 * builds its single column with this field as parent, then assigns the column collection.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class CSP : FieldValidation
  {
    public CSP() : base()        
    {
			this.Field = "CSP";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 13;

      var columns = new ColumnValidationCollection();

      columns.Add(new CSP.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "CSP";

				this.Name = Efts.Validation.Properties.Efts.Type17_CSP_Name;

				// This column assigns no CharType, so it keeps whatever the ColumnValidation base
				// constructor leaves. Every code fits the length range: "UNK", "RGB" and "YCC"
				// have 3 characters, and "GRAY", "SRGB" and "SYCC" have 4.
				this.Length = new MinMax(3, 4);

				this.Description = Efts.Validation.Properties.Efts.Type17_CSP_Description;

        this.Values = new Serialization.AllowableValues {

          Required = true,
          Sorted = false,

          ShowKeyValue = false,

          AllowableValueCollection = new AllowableValueCollection
          {
            new AllowableValueLine("UNK", Efts.Validation.Properties.Efts.Type17_CSP_Values_0),
            new AllowableValueLine("GRAY", Efts.Validation.Properties.Efts.Type17_CSP_Values_1),
            new AllowableValueLine("RGB", Efts.Validation.Properties.Efts.Type17_CSP_Values_2),
            new AllowableValueLine("SRGB", Efts.Validation.Properties.Efts.Type17_CSP_Values_3),
            new AllowableValueLine("YCC", Efts.Validation.Properties.Efts.Type17_CSP_Values_4),
            new AllowableValueLine("SYCC", Efts.Validation.Properties.Efts.Type17_CSP_Values_5),
          }
        };
      }
    }
  }
}
