/*
 * Checks that a text column holds a whole number inside the column's configured Between range,
 * optionally also allowing zero. On failure it builds the message from the field name and column
 * name.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

public class BetweenValidation : ColumnValidationFunction
{
	public BetweenValidation(ColumnValidation fieldValidation) : base(fieldValidation)
	{
	}

	public override string? Validate(object? value)
	{
		if (value is not string text)
		    return null;

		if (string.IsNullOrEmpty(text))
		    return null;

		// Non-numeric text, such as "12a", fails with the range message rather than a separate
		// format message.
		if (!int.TryParse(text, out var intValue))
		    return CreateOutOfRangeMessage(this.ColumnValidation);

		// Zero is tested before the range, so it passes even below Minimum; e.g. Minimum 1,
		// Maximum 12, AllowZero true accepts "0" but rejects "13".
		if (intValue == 0 && ColumnValidation.Between.AllowZero)
		    return null;

		if (intValue < ColumnValidation.Between.Minimum || intValue > ColumnValidation.Between.Maximum)
		    return CreateOutOfRangeMessage(this.ColumnValidation);

		return null;
	}

	private static string CreateOutOfRangeMessage(ColumnValidation columnValidation)
	{
		var min = columnValidation.Between.Minimum;
		var max = columnValidation.Between.Maximum;
		var fieldName = columnValidation.ParentValidation.Field;

		if (!columnValidation.IsSingleField)
			fieldName = fieldName + " " + columnValidation.Column;

		return columnValidation.Between.AllowZero
			? string.Format(ValidationMessages.BetweenOrZeroValidation, fieldName, min, max)
			: string.Format(ValidationMessages.Between_InvalidValue, fieldName, min, max);
	}
}
