/*
 * Multiline variant of the alpha-special rule that tolerates carriage return and line feed.
 * Otherwise it keeps the same letter and special-character checks, returning null on success or
 * the alpha-special message.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaSpecialMultiline : ColumnValidationFunction
    {
        public AlphaSpecialMultiline(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;
            
            if (s == null)
                return null;

            string specialChars = this.ColumnValidation.SpecialChars;

            // Without special characters, line breaks are the only control characters allowed;
            // IsLetter8Bit characters and numbers still fail.
            if (string.IsNullOrEmpty(specialChars))
            {
                if (s.Any(CharExtension.IsLetter8Bit) ||
                    s.Any(char.IsNumber) ||
                    s.Where(char.IsControl).Any(c => c is not ('\n' or '\r')))
                {
                    return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
                }

                return null;
            }

            // With SpecialChars set, line feed and carriage return join the allowed set, but
            // unlike the alphanumeric multiline rule a space passes only if it is listed.
            if (s.All(c => c.IsLetterAscii() || specialChars.Contains(c) || c is '\n' or '\r'))
            {
                return null;
            }

            return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
        }
    }
}
