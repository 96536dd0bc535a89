/*
 * Multiline variant of the alphanumeric-special rule that tolerates line breaks. The first failing
 * check decides which message comes back, and two of the messages are fixed English text rather
 * than resources.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaNumericSpecialMultiline : ColumnValidationFunction
    {
        public AlphaNumericSpecialMultiline(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;
            
            if (s == null)
                return null;

            string specialChars = this.ColumnValidation.SpecialChars;

            // Without special characters, a character for which IsLetter8Bit is true is reported
            // before control characters are examined, so a value failing both gets the
            // latin-characters message.
            if (string.IsNullOrEmpty(specialChars))
            {
                if (s.Any(CharExtension.IsLetter8Bit))
                {
                    return this.ColumnValidation.Name + " cannot contain latin characters";
                }

                // Only carriage return and line feed are exempt, so "a\r\nb" passes while a tab
                // fails.
                if (s.Where(char.IsControl).Any(c => c is not ('\n' or '\r')))
                {
                    return this.ColumnValidation.Name + " can contain anything except for control characters";
                }
            }
            else
            {
                foreach (char c in s)
                {
                    // Space, line feed and carriage return are allowed here even when not listed
                    // in SpecialChars, and the loop returns at the first character that fails.
                    if (!c.IsLetterOrDigitAscii() && !specialChars.Contains(c) && c is not ('\n' or '\r' or ' '))
                    {
                        return string.Format(ValidationMessages.AlphaNumericSpecialValidation, this.ColumnValidation.Name, specialChars);
                    }
                }
            }

            return null;
        }
    }
}
