/*
 * Declares the single-column ATN field, whose column carries the same code as the field, the ANS
 * type code, a set of special characters and a 3 to 30 length range.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class ATN : FieldValidation
    {
        #region Constructors

        public ATN()
        {
            this.Field = "ATN";
            this.RecordNumber = 6;
            this.Columns = [
                new ATN.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "ATN";
                this.Name = Props.Efts.ATN_Name;
                this.CharType = "ANS";
                // The C# literal \\ yields one backslash, so the set holds ten characters: space,
                // comma, dollar sign, ampersand, hyphen, backslash, both parentheses, asterisk and
                // semicolon.
                this.SpecialChars = " ,$&-\\()*;";
                this.Length = new MinMax(3, 30);
                this.Description = Props.Efts.ATN_Description;
            }
        }

        #endregion
    }
}
