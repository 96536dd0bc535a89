/*
 * Checks the length of a string value against the optional minimum and maximum of its column
 * validation. It returns a formatted message on failure or null when the value passes. Validate
 * picks one of four checks depending on which bounds are set. Every check lets an empty string
 * through, so an empty value never fails here.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class Length : ColumnValidationFunction
    {
        public Length(ColumnValidation columnValidation)
            : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            // Null and non-string values are not checked.
            if (value is not string text) return null;

            var minimum = ColumnValidation!.Length.Minimum;
            var maximum = ColumnValidation.Length.Maximum;
            // When neither bound is set, every string passes.
            if (!minimum.HasValue && !maximum.HasValue) return null;
            if (minimum.HasValue && !maximum.HasValue) return MinimumLength(text, minimum.Value);
            // Minimum 3 and maximum 3 goes to ExactLength. Minimum 2 and maximum 5 goes to
            // BetweenLength, where "abcdef" fails and "ab" passes.
            return !minimum.HasValue ? MaximumLength(text, maximum!.Value) :
                minimum == maximum ? ExactLength(text, minimum.Value) : BetweenLength(text, minimum.Value, maximum!.Value);
        }

        private string? MinimumLength(string text, int minLength)
        {
            // With a minimum of 4, "abc" fails but "" passes, because of the Length > 0 guard.
            return text.Length > 0 && text.Length < minLength
                ? string.Format(ValidationMessages.MinLengthValidation, ColumnValidation!.Name, minLength)
                : null;
        }

        private string? MaximumLength(string text, int maxLength)
        {
            return text.Length > 0 && text.Length > maxLength
                ? string.Format(ValidationMessages.MaxLengthValidation, ColumnValidation!.Name, maxLength)
                : null;
        }

        private string? ExactLength(string text, int exactLength)
        {
            return text.Length > 0 && text.Length != exactLength
                ? string.Format(ValidationMessages.LengthValidation, ColumnValidation!.Name, exactLength)
                : null;
        }

        private string? BetweenLength(string text, int minLength, int maxLength)
        {
            // With bounds 2 and 5, both "a" and "abcdef" fail.
            return text.Length > 0 && (text.Length < minLength || text.Length > maxLength)
                ? string.Format(ValidationMessages.BetweenLengthValidation, ColumnValidation!.Name, minLength, maxLength)
                : null;
        }
    }
}
