/*
 * Declares the transaction field APS, record number 16, as a single column with the same name.
 * Neither the field nor the column sets a character type, length, occurrence count or description;
 * the column only receives its localized name.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class APS : CyvaTro.Efts.Serialization.FieldValidation
  {
    public APS()
    {
      this.Field = "APS";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 16;
      var Columns = new CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new Column(this)
      };
      this.Columns = Columns;
    }

    public class Column : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public Column(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "APS";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_APS_Name;
      }
    }
  }
}
