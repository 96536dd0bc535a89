/*
 * Declares the field PaymentReference at record number 822 as one column with the same name. The
 * column uses the code "N" and length bounds of 1 and 7, with no allowed-value list and no
 * RecordType.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class PaymentReference : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public PaymentReference()
    {
      this.Field = "PaymentReference";
      this.RecordNumber = 822;
      var Columns = new global::CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new Column(this)
      };
      this.Columns = Columns;
    }

    public class Column : global::CyvaTro.Efts.Serialization.ColumnValidation
    {
      public Column(global::CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "PaymentReference";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentReference_Name;
        this.CharType = "N";
        // With an upper bound of 7, a seven-character reference lies at the limit, and one of
        // eight characters lies beyond it.
        this.Length = new MinMax(1, 7);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentReference_Description;
      }
    }
  }
}
