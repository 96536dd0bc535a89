/*
 * Latin counterpart of the alpha-special rule: letters are judged by the Unicode-aware
 * char.IsLetter, so accented letters pass.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaSpecialLatin : ColumnValidationFunction
    {
        public AlphaSpecialLatin(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            string specialChars = ColumnValidation.SpecialChars;

            if (string.IsNullOrEmpty(specialChars))
            {
                // With no special characters configured, only numbers and control characters are
                // rejected; "é, ü" passes because punctuation and spaces are not checked.
                if (s.Any(char.IsNumber) || s.Any(char.IsControl))
                {
                    return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
                }
            }
            else if (!s.All(c => char.IsLetter(c) || specialChars.Contains(c)))
            {
                // With SpecialChars "-", "ab-cé" passes and "ab1" fails on the digit.
                return string.Format(ValidationMessages.AlphaSpecialValidation, this.ColumnValidation.Name, specialChars);
            }

            return null;
        }
    }
}
