/*
 * Declares field 23002 as one column of type ANS, five to two hundred fifty characters long.
 * Besides these character and length checks, the value is also checked by the Email rule.
 */
using CyvaTro.Efts.Validation.Rules;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling
{
    public class Email : Serialization.FieldValidation
    {
        public Email() : base()
        {
            Field = "Email";
            RecordNumber = 23002;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }

        public new class Column : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "Email";
                Name = Properties.Efts.Email_Name;
                CharType = "ANS";
                Length = new(min: 5, max: 250);

                // The rule list is built as a typed local array and then assigned to Rules, with
                // the Email rule as its only entry.
                Validations.ColumnValidations.ColumnValidationFunction[] _rules = [
                    new Rules.Email(this),
                ];

                Rules = _rules;

                Description = Properties.Efts.Email_Description;
            }
        }
    }
}
