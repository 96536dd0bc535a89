/*
 * Declares the field Phone at record number 201 as one column that uses the code "ANS", a regular
 * expression and length bounds of 7 and 25. Its name and description come from resource entries
 * without the Type02_CyvaTro_ prefix.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
  public class Phone : global::CyvaTro.Efts.Serialization.FieldValidation
  {
    public Phone()
    {
      this.Field = "Phone";
      this.RecordNumber = 201;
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
        this.Column = "Phone";
        this.Name = global::CyvaTro.Efts.Validation.Properties.Efts.Phone_Name;
        // The pattern accepts only digits, plus, hyphen, parentheses and whitespace, 7 to 25 of
        // them across the whole value, which matches the Length bounds below. For example, (123)
        // 456-7890 has 14 such characters and matches, while 12-34 is too short and any letter
        // fails.
        this.Regex = "^[0-9+\\-()\\s]{7,25}$";
        this.CharType = "ANS";
        this.Length = new MinMax(7, 25);
        this.Description = global::CyvaTro.Efts.Validation.Properties.Efts.Phone_Description;
      }
    }
  }
}
