/*
 * Declares the transaction field DAT, record number 5, with occurrences built from 1. It has one
 * column with the same name that uses the code "D" and a date pattern, and Enabled is false.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class DAT : CyvaTro.Efts.Serialization.FieldValidation
  {
    public DAT()
    {
      this.Field = "DAT";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 5;
      this.Occurrences = new MinMax(1);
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
        this.Column = "DAT";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DAT_Name;
        // The .NET custom pattern yyyyMMdd gives eight digits in year, month, day order with no
        // separators. No Length is set on this column, so the pattern is its only size rule in
        // this file.
        this.DateFormat = "yyyyMMdd";
        this.CharType = "D";
        this.Enabled = false;
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DAT_Description;
      }
    }
  }
}
