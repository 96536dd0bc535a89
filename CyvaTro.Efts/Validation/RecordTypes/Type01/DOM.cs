/*
 * Declares the transaction field DOM, record number 13, with a localized name and description and
 * two columns, NAM then VER, both using the code "ANS". These nested NAM and VER classes are
 * separate from the same-named classes inside DCS, so changing one field's limits leaves the
 * other's untouched.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class DOM : CyvaTro.Efts.Serialization.FieldValidation
  {
    public DOM()
    {
      this.Field = "DOM";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 13;
      this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_Name;
      this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_Description;
      var Columns = new CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new NAM(this),
        new VER(this)
      };
      this.Columns = Columns;
    }

    public class NAM : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public NAM(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "NAM";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_NAM_Name;
        this.CharType = "ANS";
        // This is the only MinMax in these files given an explicit null as its second argument,
        // while the first argument stays 1.
        this.Length = new MinMax(1, null);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_NAM_Description;
      }
    }

    public class VER : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public VER(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "VER";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_VER_Name;
        this.CharType = "ANS";
        // VER here has bounds of 1 and 25, wider than the 16 used by the DCS column of the same
        // name.
        this.Length = new MinMax(1, 25);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DOM_VER_Description;
      }
    }
  }
}
