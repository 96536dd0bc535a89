/*
 * Declares the transaction field DCS, record number 15, with a localized name and description and
 * three columns in the order IDX, NAM, VER. IDX and NAM each carry an AllowableValues list that is
 * marked Required, with Sorted and ShowKeyValue false. Each entry in those lists pairs a code
 * string with a localized text. VER has only a type code and length bounds. Every column receives
 * the field as its parent during construction, so the collection is built only after the field
 * object exists.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
  public class DCS : CyvaTro.Efts.Serialization.FieldValidation
  {
    public DCS()
    {
      this.Field = "DCS";
      this.RecordType = RecordType.Transaction;
      this.RecordNumber = 15;
      this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_Name;
      this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_Description;
      var Columns = new CyvaTro.Efts.Serialization.ColumnValidationCollection()
      {
        new IDX(this),
        new NAM(this),
        new VER(this)
      };
      this.Columns = Columns;
    }

    public class IDX : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public IDX(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "IDX";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Name;
        this.CharType = "N";
        this.Length = new MinMax(1, 3);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Description;
        {
          // The braces scope obj to this block, so the NAM constructor below can reuse the same
          // local name without a clash. Each entry that follows is an object array whose first
          // element is the code string and whose second is that code's localized text from the
          // resource class.
          var obj = new CyvaTro.Efts.Serialization.AllowableValues() { Required = true, Sorted = false, ShowKeyValue = false };
          obj.AllowableValueCollection = new CyvaTro.Efts.Serialization.AllowableValueCollection()
          {
            new (new object[] { "0", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Values_0 }),
            new (new object[] { "2", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Values_1 }),
            new (new object[] { "3", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Values_2 }),
            new (new object[] { "4", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_IDX_Values_3 })
          };
          this.Values = obj;
        }
      }
    }

    public class NAM : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public NAM(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "NAM";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Name;
        this.CharType = "ANS";
        // The hyphen given as a special character appears in three of the allowed names below, for
        // example "UTF-8"; "ASCII" contains none.
        this.SpecialChars = "-";
        // The longest allowed name, "UTF-16" or "UTF-32", is six characters, which is far below
        // the upper bound of 16.
        this.Length = new MinMax(1, 16);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Description;
        {
          var obj = new CyvaTro.Efts.Serialization.AllowableValues() { Required = true, Sorted = false, ShowKeyValue = false };
          obj.AllowableValueCollection = new CyvaTro.Efts.Serialization.AllowableValueCollection()
          {
            new (new object[] { "ASCII", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Values_0 }),
            new (new object[] { "UTF-16", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Values_1 }),
            new (new object[] { "UTF-8", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Values_2 }),
            new (new object[] { "UTF-32", global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_NAM_Values_3 })
          };
          this.Values = obj;
        }
      }
    }

    public class VER : CyvaTro.Efts.Serialization.ColumnValidation
    {
      public VER(CyvaTro.Efts.Serialization.FieldValidation parent)
        : base(parent, null)
      {
        this.Column = "VER";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_VER_Name;
        this.CharType = "ANS";
        // VER uses the same bounds of 1 and 16 as NAM but has no allowed-value list, so the type
        // code "ANS" and the length are its only rules.
        this.Length = new MinMax(1, 16);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Type01_DCS_VER_Description;
      }
    }
  }
}
