/*
 * Matches a string value against the column's pattern. On failure it returns the regex message
 * with the column appended in parentheses. Non-string values pass.
 */
using System;
using System.Text.RegularExpressions;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class RegularExpression : ColumnValidationFunction
    {
        public RegularExpression(ColumnValidation columnValidation)
            : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            if (value is not string v) return null;
            // A new Regex is built on every call with a 100 ms timeout. A slow match therefore
            // throws RegexMatchTimeoutException.
            var regex = new Regex(ColumnValidation!.Regex!, RegexOptions.None, TimeSpan.FromMilliseconds(100));
            // A match anywhere in the text succeeds unless the pattern is anchored.
            return regex.Match(v).Success
                ? null
                : ValidationMessages.RegexNotMatched + @" (" + ColumnValidation.Column + ")";
        }
    }
}
