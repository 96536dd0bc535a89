/*
 * Validates a column's string value as an integer within an inclusive minimum-to-maximum range,
 * optionally also accepting zero. It returns null on success and a formatted message naming the
 * field on failure, and null, non-string or empty values pass.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Rules;

public class Between: ColumnValidationFunction
{
    public Between(ColumnValidation columnValidation) : base(columnValidation)
    {
    }

    public override string Validate(object value)
    {
        if (value is not string stringValue || string.IsNullOrEmpty(stringValue))
        {
            return null;
        }

        // Non-numeric text such as "12a" gets the same out-of-range message as a number outside
        // the range.
        if (!int.TryParse(stringValue, out var intValue))
        {
            return CreateOutOfRangeMessage(ColumnValidation);
        }

        // This is checked before the range, so with a range of 1 to 9 a zero still passes.
        if (intValue == 0 && ColumnValidation.Between.AllowZero)
        {
            return null;
        }
            
        if (intValue < ColumnValidation.Between.Minimum || intValue > ColumnValidation.Between.Maximum)
        {
            return CreateOutOfRangeMessage(ColumnValidation);
        }

        return null;
    }

    private static string CreateOutOfRangeMessage(ColumnValidation columnValidation)
    {
        var minimum = columnValidation.Between.Minimum;
        var maximum = columnValidation.Between.Maximum;

        var fieldName = columnValidation.ParentValidation.Field;

        // When the validation covers more than one column, the column is appended to the field
        // name in the message.
        if (!columnValidation.IsSingleField)
        {
            fieldName = $"{fieldName} {columnValidation.Column}";
        }

        return columnValidation.Between.AllowZero ? string.Format(ValidationMessages.BetweenOrZeroValidation, fieldName, minimum, maximum) : string.Format(ValidationMessages.Between_InvalidValue, fieldName, minimum, maximum);
    }
}
