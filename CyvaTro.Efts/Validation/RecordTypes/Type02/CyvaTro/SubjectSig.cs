/*
 * Declares the field SubjectSig at record number 804 as one column with the same name. The column
 * uses the code "AN" and a length built from the single value 1, with no allowed-value list and no
 * RecordType.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class SubjectSig : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public SubjectSig()
    {
      this.Field = "SubjectSig";
      this.RecordNumber = 804;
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
        this.Column = "SubjectSig";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_SubjectSig_Name;
        this.CharType = "AN";
        // Only one value is passed to MinMax here, whereas Technician and the payment columns give
        // two bounds.
        this.Length = new MinMax(1);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_SubjectSig_Description;
      }
    }
  }
}
