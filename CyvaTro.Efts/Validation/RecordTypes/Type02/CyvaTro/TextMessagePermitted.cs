/*
 * Declares the field TextMessagePermitted at record number 825 as one column limited to the codes
 * "Y" and "N", each paired with a localized text. It has no type code and no length, so the list
 * is its only rule, and it needs no using directive.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class TextMessagePermitted : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public TextMessagePermitted()
    {
      this.Field = "TextMessagePermitted";
      this.RecordNumber = 825;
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
        this.Column = "TextMessagePermitted";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_TextMessagePermitted_Name;
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_TextMessagePermitted_Description;
        {
          // Required is false here, while it is true for PaymentMethod and the DCS lists. Sorted
          // and ShowKeyValue stay false, as they do for the other lists.
          var obj = new global::CyvaTro.Efts.Serialization.AllowableValues() { Required = false, Sorted = false, ShowKeyValue = false };
          obj.AllowableValueCollection = new global::CyvaTro.Efts.Serialization.AllowableValueCollection()
          {
            new (new object[] { "Y", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_TextMessagePermitted_Values_0 }),
            new (new object[] { "N", global::CyvaTro.Efts.Validation.Properties.Efts.CyvaTro_TextMessagePermitted_Values_1 })
          };
          this.Values = obj;
        }
      }
    }
  }
}
