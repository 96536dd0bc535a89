using System;
using System.Text.RegularExpressions;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules
{
    /// <summary>
    /// Accepts only the "Last,First" form with no whitespace after the comma. A captured suffix
    /// must be one of the listed ones.
    /// </summary>
    public class FullNameSuffixNoSpace : FullNameNoSpace
    {
        public FullNameSuffixNoSpace(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            // if we don't have to validate, bail
            if (value == null)
            {
                // A missing value is not an error. A value that is not a string gets the no-space
                // format message.
                return null;
            }

            // if we don't have a string, bail
            if (value is not string text)
            {
                return ValidationMessage;
            }

            // if we don't have a valid text, bail
            var match = LastFirstMiddleSuffixRegex.Match(text);
            // Only this one pattern is tried, with no fallback to simpler ones. Middle and Suffix
            // are optional, so "SMITH,JOHN JR" captures "JR" as Middle and leaves Suffix empty.
            if (!match.Success)
            {
                return ValidationMessage;
            }

            // Names longer than 30 characters fail. An empty group passes.
            var errorMessages = ValidateFirstName(match.Groups["First"].Value);
            if (!string.IsNullOrEmpty(errorMessages))
            {
                return errorMessages;
            }

            errorMessages = ValidateLastName(match.Groups["Last"].Value);
            if (!string.IsNullOrEmpty(errorMessages))
            {
                return errorMessages;
            }

            // Runs only after both names pass, so a long-name message takes precedence over a
            // suffix message.
            return AdditionalValidation(match, value);
        }

        /// <summary>
        /// Additional Validation specific to the Suffix
        /// </summary>
        /// <param name="match">matched regex</param>
        /// <param name="value">value passed into validator</param>
        /// <returns>error message if failed, else null</returns>
        protected override string AdditionalValidation(Match match, object value)
        {
            // "SMITH,JOHN PAUL JR" passes with Suffix "JR", while "SMITH,JOHN PAUL ESQ" returns
            // InvalidSuffix. An empty or valid suffix hands the check on to the base class.
            var message = ValidateSuffix(match.Groups["Suffix"].Value);
            return !string.IsNullOrEmpty(message) ? message : base.AdditionalValidation(match, value);
        }

        /// <summary>
        /// Validate the firstname section of the full name
        /// </summary>
        /// <param name="text">first name as a string</param>
        /// <returns>returns null if valid value, else error message</returns>
        private static string ValidateFirstName(string text)
        {
            if (!string.IsNullOrEmpty(text) && text.Length > 30)
            {
                return ValidationMessages.FirstNameTooLong;
            }

            return null;
        }

        /// <summary>
        /// Validate the lastname section of the full name
        /// </summary>
        /// <param name="text">last name as a string</param>
        /// <returns>returns null if valid value, else error message</returns>
        private static string ValidateLastName(string text)
        {
            if (!string.IsNullOrEmpty(text) && text.Length > 30)
            {
                return ValidationMessages.LastNameTooLong;
            }

            return null;
        }

        #region Overrides of FullNameNoSpace

        /// <inheritdoc />
        protected override Regex LastFirstMiddleSuffixRegex =>
            new(@"^(?<Last>[A-Za-z\- ]+),(?<First>[A-Za-z\-]+)\s?(?<Middle>[A-Za-z\-]+)?\s?(?<Suffix>[A-Za-z\-]+)?$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

        /// <inheritdoc />
        protected override string ValidationMessage => ValidationMessages.NAM_Format_NoSpace;

        #endregion
    }
}
