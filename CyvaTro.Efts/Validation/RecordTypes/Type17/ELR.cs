/*
 * Describes the ELR field of an Irises record at RecordNumber 3 as a single required numeric
 * column restricted to the codes "0", "1" and "2".
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
  public class ELR : FieldValidation
  {
    public ELR() : base()        
    {
			this.Field = "ELR";

			this.RecordType = Enums.RecordType.Irises;

      this.RecordNumber = 3;

      var columns = new ColumnValidationCollection();

      columns.Add(new ELR.Column(this));

      // The collection is filled before it is assigned, so Columns is first set already holding
      // its one column.
      this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
      public Column(FieldValidation parent) : base(parent)
      {
			  this.Column = "ELR";

				this.Name = Efts.Validation.Properties.Efts.Type17_ELR_Name;

				// No Length range is set for this column, and each listed code is a single digit.
				this.CharType = "N";

        this.Values = new Serialization.AllowableValues {

          Required = true,
          Sorted = false,

          ShowKeyValue = false,

          AllowableValueCollection = new AllowableValueCollection
          {
            new AllowableValueLine("0", Efts.Validation.Properties.Efts.Type17_ELR_Values_0),
            new AllowableValueLine("1", Efts.Validation.Properties.Efts.Type17_ELR_Values_1),
            new AllowableValueLine("2", Efts.Validation.Properties.Efts.Type17_ELR_Values_2),
          }
        };
      }
    }
  }
}
