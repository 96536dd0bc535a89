/*
 * Sets up the CGA field of an Irises record at RecordNumber 11. It has one required alphanumeric
 * column that must match one of seven listed codes and defaults to "WSQ20". It mirrors the Type16
 * CGA field but differs in record type, default and a maximum length of 7 rather than 5.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class CGA : FieldValidation
  {
    public CGA() : base()        
    {
			this.Field = "CGA";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 11;

      var columns = new ColumnValidationCollection();

      columns.Add(new CGA.Column(this));

      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "CGA";

				this.Name = Efts.Validation.Properties.Efts.Type17_CGA_Name;

				// "WSQ20" is one of the listed codes, and at 5 characters it falls inside the 3 to
				// 7 length range.
				this.Default = "WSQ20";

				this.CharType = "AN";

				// The listed codes run from 3 characters ("JP2", "PNG") to 5 ("WSQ20", "JPEGB",
				// "JPEGL"), so each one fits within these bounds.
				this.Length = new MinMax(3, 7);

				this.Description = Efts.Validation.Properties.Efts.Type17_CGA_Description;

        this.Values = new Serialization.AllowableValues {

          Required = true,
          Sorted = false,

          ShowKeyValue = false,

          AllowableValueCollection = new AllowableValueCollection
          {
            new AllowableValueLine("NONE", Efts.Validation.Properties.Efts.Type17_CGA_Values_0),
            new AllowableValueLine("WSQ20", Efts.Validation.Properties.Efts.Type17_CGA_Values_1),
            new AllowableValueLine("JPEGB", Efts.Validation.Properties.Efts.Type17_CGA_Values_2),
            new AllowableValueLine("JPEGL", Efts.Validation.Properties.Efts.Type17_CGA_Values_3),
            new AllowableValueLine("JP2", Efts.Validation.Properties.Efts.Type17_CGA_Values_4),
            new AllowableValueLine("JP2L", Efts.Validation.Properties.Efts.Type17_CGA_Values_5),
            new AllowableValueLine("PNG", Efts.Validation.Properties.Efts.Type17_CGA_Values_6),
          }
        };
      }
    }
  }
}
