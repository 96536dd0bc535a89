/*
 * Declares the field PaymentMethod at record number 821 as one column with the same name whose
 * value comes from a fixed list of seven codes. It sets no RecordType and no character type code,
 * so the allowed-value list and the length bounds of 1 and 10 are its rules. The global:: prefix
 * is needed because this namespace ends in CyvaTro. A bare CyvaTro.Efts would first find the
 * nested Type02.CyvaTro namespace and fail to resolve Efts there.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class PaymentMethod : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public PaymentMethod()
    {
      this.Field = "PaymentMethod";
      this.RecordNumber = 821;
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
        this.Column = "PaymentMethod";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentMethod_Name;
        // The longest codes, "MASTERCARD" and "MONEYORDER", are ten letters each, exactly the
        // upper bound of 10.
        this.Length = new MinMax(1, 10);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_PaymentMethod_Description;
        {
          // Required is true for this list, unlike the list in TextMessagePermitted. Sorted and
          // ShowKeyValue are false.
          var obj = new global::CyvaTro.Efts.Serialization.AllowableValues() { Required = true, Sorted = false, ShowKeyValue = false };
          obj.AllowableValueCollection = new global::CyvaTro.Efts.Serialization.AllowableValueCollection()
          {
            // Each entry pairs an upper-case code with its localized text, and the seven codes are
            // written in alphabetical order from AMEX to VISA.
            new (new object[] { "AMEX", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_0 }),
            new (new object[] { "CASH", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_1 }),
            new (new object[] { "CHECK", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_2 }),
            new (new object[] { "DISCOVER", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_3 }),
            new (new object[] { "MASTERCARD", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_4 }),
            new (new object[] { "MONEYORDER", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_5 }),
            new (new object[] { "VISA", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_PaymentMethod_Values_6 })
          };
          this.Values = obj;
        }
      }
    }
  }
}
