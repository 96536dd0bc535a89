/*
 * Declares the transaction field CNT, record number 3. Its occurrences are built from the single
 * value 1, and it has two numeric columns, FRC then CRC, each using the code "N". Both columns
 * receive the field as their parent and both set Enabled to false, yet each still carries its own
 * length bounds and description.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class CNT : CyvaTro.Efts.Serialization.FieldValidation
  {
    public CNT()
    {
      this.Field = "CNT";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 3;
      // Occurrences is set here but not on ANM, APS or DCS, which are the other transaction fields
      // that have more than one column or no type code.
      this.Occurrences = new MinMax(1);
      var Columns = new CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new FRC(this),
        new CRC(this)
      };
      this.Columns = Columns;
    }

    public class FRC : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public FRC(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "FRC";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_CNT_FRC_Name;
        this.CharType = "N";
        this.Enabled = false;
        // The length bounds are 1 and 2, while CRC below uses 1 and 3.
        this.Length = new MinMax(1, 2);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_CNT_FRC_Description;
      }
    }

    public class CRC : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public CRC(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "CRC";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_CNT_CRC_Name;
        this.CharType = "N";
        this.Enabled = false;
        this.Length = new MinMax(1, 3);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_CNT_CRC_Description;
      }
    }
  }
}
