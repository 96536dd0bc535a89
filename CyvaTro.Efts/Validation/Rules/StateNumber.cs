/*
 * Validates a state identification number as two uppercase letters, a hyphen, then uppercase
 * letters or digits, and checks that the first two letters are a key in the state table. Values
 * starting with NY, OR or PA may also end with one trailing hyphen. Non-strings and empty strings
 * pass.
 */
using System;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Tables;
using CyvaTro.Efts.Validations.ColumnValidations;
using System.Text.RegularExpressions;

namespace CyvaTro.Efts.Validation.Rules
{
    public class StateNumber : ColumnValidationFunction
    {
        public StateNumber(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        private static readonly Regex SidRegex = new("^[A-Z]{2}-[0-9A-Z]+$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));
        /// <summary>
        /// Example: "NY-1234-" matches this pattern but not SidRegex.
        /// </summary>
        private static readonly Regex NyOrPaRegex = new(@"^[A-Z]{2}-[0-9A-Z]+\-?$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

        /// <inheritdoc />
        public override string Validate(object value)
        {
            if (value is not string text)
            {
                return null;
            }

            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            var regex = GetRegex(text);

            if (!regex.Match(text).Success)
            {
                return ValidationMessages.SID_InvalidCharacters;
            }

            if (text.Length <= 2)
            {
                return null;
            }

            var state = text[..2];
            // The lookup is by key, so the two-letter prefix must match a key of StateTable.List
            // exactly.
            if (!StateTable.List.ContainsKey(state))
            {
                return ValidationMessages.SID_StartWithState;
            }

            return null;
        }

        private static Regex GetRegex(string text)
        {
            if (text.StartsWith("NY") || text.StartsWith("OR") || text.StartsWith("PA"))
            {
                return NyOrPaRegex;
            }

            return SidRegex;
        }
    }
}
