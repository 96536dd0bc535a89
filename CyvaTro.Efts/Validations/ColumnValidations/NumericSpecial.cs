/*
 * Accepts strings in which every character is a digit or one of the column's SpecialChars. The
 * failure message names those allowed characters.
 */
using System;
using System.Linq;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class NumericSpecial : ColumnValidationFunction
    {
        public NumericSpecial(ColumnValidation columnValidation)
            : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            if (value is not string v) return null;
            var specialChars = ColumnValidation!.SpecialChars!;
            // With SpecialChars "-", "555-1234" passes and "555 1234" fails. An empty string
            // passes.
            return v.All(c => char.IsDigit(c) || specialChars.Contains(c))
                ? null
                : string.Format(ValidationMessages.NumericSpecialValidation, ColumnValidation.Name, ColumnValidation.SpecialChars);
        }
    }
}
