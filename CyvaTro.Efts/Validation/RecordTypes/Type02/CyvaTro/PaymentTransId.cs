/*
 * Declares the field PaymentTransId at record number 810 as one column with the same name. The
 * column uses the code "AN" and length bounds of 1 and 20, with no allowed-value list and no
 * RecordType.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class PaymentTransId : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public PaymentTransId()
    {
      this.Field = "PaymentTransId";
      this.RecordNumber = 810;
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
        this.Column = "PaymentTransId";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentTransId_Name;
        this.CharType = "AN";
        // The upper bound of 20 is twice the 10 allowed for PaymentMethod and nearly three times
        // the 7 allowed for PaymentReference.
        this.Length = new MinMax(1, 20);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentTransId_Description;
      }
    }
  }
}
