/*
 * Accepts strings made only of digits and otherwise returns a message naming the column. Null and
 * non-string values pass.
 */
using System.Linq;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class Numeric : ColumnValidationFunction
    {
        public Numeric(ColumnValidation columnValidation)
            : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            if (value == null)
                return null;

            if (value is not string v) return null;
            // All returns true for an empty string, so "" passes. char.IsDigit also accepts
            // Unicode decimal digits other than 0-9.
            if (v.All(char.IsDigit)) return null;
            return string.Format(ValidationMessages.NumericValidation, ColumnValidation!.Name);
        }
    }
}
