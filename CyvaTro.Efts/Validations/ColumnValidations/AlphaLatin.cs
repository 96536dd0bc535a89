/*
 * Accepts a string only if every character is a Unicode letter by char.IsLetter, so é passes while
 * digits, spaces and punctuation fail; null, non-string and empty values pass.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaLatin : ColumnValidationFunction
    {
        public AlphaLatin(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;
            
            if (s == null)
                return null;

            return s.All(char.IsLetter)
                ? null
                : string.Format(ValidationMessages.AlphaValidation, this.ColumnValidation?.Name);
        }
    }
}
