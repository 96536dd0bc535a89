/*
 * Accepts a string only when each character passes CharExtension.IsLetterOrDigitAscii, otherwise
 * returning the alphanumeric message with the column name; null, non-string and empty values
 * return null.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AlphaNumeric : ColumnValidationFunction
    {
        public AlphaNumeric(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            return s.All(CharExtension.IsLetterOrDigitAscii) 
                ? null
                : string.Format(ValidationMessages.AlphaNumericValidation, this.ColumnValidation.Name);
        }
    }
}
