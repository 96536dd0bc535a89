/*
 * Checks a string against the column's SpecialChars setting and returns the alphanumeric-special
 * message, quoting the column name and SpecialChars, on failure.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaNumericSpecial : ColumnValidationFunction
    {
        public AlphaNumericSpecial(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            string specialChars = this.ColumnValidation.SpecialChars;

            // With no special characters configured the rule is loose: everything passes except
            // control characters and characters for which CharExtension.IsLetter8Bit is true.
            if (string.IsNullOrEmpty(specialChars))
            {
                if (s.Any(char.IsControl) || s.Any(CharExtension.IsLetter8Bit))
                {
                    return string.Format(ValidationMessages.AlphaNumericSpecialValidation, this.ColumnValidation.Name, specialChars);
                }
            }
            else if (!s.All(c => c.IsLetterOrDigitAscii() || specialChars.Contains(c)))
            {
                // Reached when a character is neither accepted by IsLetterOrDigitAscii nor listed
                // in SpecialChars; with SpecialChars "-.", a hyphen or dot always passes.
                return string.Format(ValidationMessages.AlphaNumericSpecialValidation, this.ColumnValidation.Name, specialChars);
            }

            return null;
        }
    }
}
