/*
 * Checks letter text that may also contain configured special characters. On failure it returns
 * the alpha-special message with the column name and SpecialChars.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaSpecial : ColumnValidationFunction
    {
        public AlphaSpecial(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            string specialChars = ColumnValidation.SpecialChars;

            // Without special characters configured, the check only rejects IsLetter8Bit
            // characters, Unicode numbers per char.IsNumber, and control characters; spaces and
            // punctuation get through.
            if (string.IsNullOrEmpty(specialChars))
            {
                if (s.Any(CharExtension.IsLetter8Bit) ||
                    s.Any(char.IsNumber) ||
                    s.Any(char.IsControl))
                {
                    return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
                }
            }
            else if (!s.All(c => c.IsLetterAscii() || specialChars.Contains(c)))
            {
                // With SpecialChars set, only IsLetterAscii characters and listed ones pass, so
                // "ab'cd" needs the apostrophe in the list.
                return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
            }

            return null;
        }
    }
}
