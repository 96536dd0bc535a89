/*
 * Declares the field Technician at record number 811 as one column with the same name. The column
 * uses the code "ANS" and length bounds of 1 and 100, the widest range among these Type02 columns.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class Technician : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public Technician()
    {
      this.Field = "Technician";
      this.RecordNumber = 811;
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
        this.Column = "Technician";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_Technician_Name;
        this.CharType = "ANS";
        // An upper bound of 100 is ten times the limit used for PaymentMethod.
        this.Length = new MinMax(1, 100);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type02_CyvaTro_Technician_Description;
      }
    }
  }
}
