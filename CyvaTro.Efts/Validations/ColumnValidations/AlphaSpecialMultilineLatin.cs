/*
 * Multiline counterpart of the latin alpha-special rule, judging letters with char.IsLetter and
 * always allowing carriage return and line feed.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaSpecialMultilineLatin : ColumnValidationFunction
    {
        public AlphaSpecialMultilineLatin(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;
            
            if (s == null)
                return null;

            string specialChars = this.ColumnValidation.SpecialChars;

            if (string.IsNullOrEmpty(specialChars))
            {
                // With no special characters configured, numbers and control characters other than
                // line breaks fail; "é\nü" passes.
                if (s.Any(char.IsNumber) || s.Where(char.IsControl).Any(c => c is not ('\n' or '\r')))
                {
                    return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
                }

                return null;
            }

            // With SpecialChars set, a space passes only if listed; with SpecialChars "-",
            // "ab-cé\n" passes and "ab cé" fails.
            if (s.All(c => char.IsLetter(c) || specialChars.Contains(c) || c is '\n' or '\r'))
            {
                return null;
            }

            return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
        }
    }
}
