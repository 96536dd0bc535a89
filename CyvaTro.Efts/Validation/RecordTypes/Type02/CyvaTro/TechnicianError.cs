/*
 * Declares the field TechnicianError at record number 823 as one column that has only a localized
 * name and description. It sets no type code, length or allowed values. The file needs no using
 * directive because it refers to no MinMax or other Model type.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class TechnicianError : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public TechnicianError()
    {
      this.Field = "TechnicianError";
      this.RecordNumber = 823;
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
        this.Column = "TechnicianError";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_TechnicianError_Name;
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_TechnicianError_Description;
      }
    }
  }
}
