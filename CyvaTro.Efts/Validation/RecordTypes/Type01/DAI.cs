/*
 * Declares the transaction field DAI, record number 7, with occurrences built from 1. It has one
 * column with the same name, using the code "AN", with UpperCase true and Enabled false.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class DAI : CyvaTro.Efts.Serialization.FieldValidation
  {
    public DAI()
    {
      this.Field = "DAI";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 7;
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
        this.Column = "DAI";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DAI_Name;
        this.CharType = "AN";
        this.UpperCase = true;
        this.Enabled = false;
        // With bounds of 8 and 12, a 10-character value falls inside the range, while a
        // 7-character or 13-character value falls outside it.
        this.Length = new MinMax(8, 12);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DAI_Description;
      }
    }
  }
}
