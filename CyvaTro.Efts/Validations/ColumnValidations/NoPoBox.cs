/*
 * Rejects address text that contains a comma or a PO box spelling. The check runs on lowercased
 * text, and the comma message is returned before the PO box message. Null, non-string and empty
 * values pass.
 */
using System;
using System.Linq;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class NoPoBox : ColumnValidationFunction
    {
        public NoPoBox(ColumnValidation columnValidation)
            : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            if (value is not string || string.IsNullOrEmpty(value as string))
                return null;

            var v = value.ToString()!.ToLowerInvariant();
            // Tests each character of the string literal, so every character added to it would
            // also be rejected.
            if (",".Any(v.Contains))
                return ValidationMessages.AddressComma;

            // Each spelling matches anywhere in the text, so "PO Box 12" and "1 Pobox Rd" are both
            // rejected.
            return v.Contains("p.o.") || v.Contains("p. o.") || v.Contains("p o box") || v.Contains("po box") || v.Contains("pobox")
                ? ValidationMessages.AddressPoBox
                : null;
        }
    }
}
