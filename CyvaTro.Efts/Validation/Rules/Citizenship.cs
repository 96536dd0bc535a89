/*
 * Flags a citizenship value that is exactly "OTHER" and returns the not-a-citizen message; null,
 * non-string and empty values pass.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

public class Citizenship : ColumnValidationFunction
{
    public Citizenship(ColumnValidation columnValidation) : base(columnValidation)
    {
    }

    public override string? Validate(object? value)
    {
        if (value is not string citizenship)
            return null;

        if (string.IsNullOrEmpty(citizenship))
            return null;

        // The comparison is ordinal and case-sensitive, so "other" or " OTHER" pass.
        if (citizenship == "OTHER")
            return string.Format(ValidationMessages.Citizenship_NotUSCitizen);

        return null;
    }
}
