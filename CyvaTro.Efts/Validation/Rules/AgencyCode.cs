/*
 * Column rule that accepts every value: Validate returns null for any input, including null, so it
 * never reports a failure.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.Rules;

public class AgencyCode : ColumnValidationFunction
{
    public AgencyCode(ColumnValidation columnValidation) : base(columnValidation)
    {

    }

    public override string? Validate(object? value)
    {
        return null;
    }
}
