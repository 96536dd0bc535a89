/*
 * Accepts only strings of at least ten characters, with no digit check; null, empty, non-string
 * and shorter values all fail with the fixed message.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.Rules;

public class FinraBarcode : ColumnValidationFunction
{
    public FinraBarcode(ColumnValidation columnValidation) : base(columnValidation)
    {
    }

    public override string? Validate(object? value)
    {
        if (value is string barCode && barCode.Length >= 10)
        {
            return null;
        }

        return "The FINRA barcode number must be 10 digits";
    }
}
