/*
 * Defines the rules for the transaction field ANM, record number 17. The constructor sets the
 * field's identity and takes its localized name and description from the resource class. It then
 * fills a column collection with one DAN rule and one OAN rule. Each nested column receives this
 * field instance as its parent, so the columns can only be created once the field object exists,
 * which is why they are built inside the constructor.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class ANM : CyvaTro.Efts.Serialization.FieldValidation
  {
    public ANM()
    {
      this.Field = "ANM";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 17;
      this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_Name;
      this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_Description;
      // DAN is added before OAN. Both columns use the character type code "ANS" and a length built
      // from the single value 1.
      var Columns = new CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new DAN(this),
        new OAN(this)
      };
      this.Columns = Columns;
    }

    public class DAN : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public DAN(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "DAN";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_DAN_Name;
        this.CharType = "ANS";
        this.Length = new MinMax(1);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_DAN_Description;
      }
    }

    public class OAN : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public OAN(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "OAN";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_OAN_Name;
        this.CharType = "ANS";
        this.Length = new MinMax(1);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_ANM_OAN_Description;
      }
    }
  }
}
