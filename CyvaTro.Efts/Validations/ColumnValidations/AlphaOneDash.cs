/*
 * Accepts ASCII letters with at most one hyphen, checked in two steps so the message tells which
 * rule failed.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaOneDash : ColumnValidationFunction
    {
        public AlphaOneDash(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            const string specialChars = "-";
            // First step: every character must pass IsLetterAscii or be the hyphen, otherwise the
            // alpha-special message is returned.
            if (!s.All(c => c.IsLetterAscii() || specialChars.Contains(c)))
            {
                return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
            }


            // Runs only after the character set is valid; "ab-cd" has one dash and passes, "a-b-c"
            // has two and fails.
            if (s.Count(c => c == '-') > 1)
            {
                return "Can only have one dash (-)";
            }

            return null;
        }
    }
}
