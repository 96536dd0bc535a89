/*
 * Declares the field Validation at record number 802 as one column with the same name. The column
 * uses the code "AS", the extra characters space and hyphen, and length bounds of 1 and 50.
 * Because this class is itself named Validation, the resource path is written with global:: so
 * that it starts from the root CyvaTro namespace.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class Validation : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public Validation()
    {
      this.Field = "Validation";
      this.RecordNumber = 802;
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
        this.Column = "Validation";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_Validation_Name;
        this.CharType = "AS";
        // The string holds two characters, a space and a hyphen, so a value such as "A B-C"
        // contains only letters and these two listed extras.
        this.SpecialChars = " -";
        this.Length = new MinMax(1, 50);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_Validation_Description;
      }
    }
  }
}
