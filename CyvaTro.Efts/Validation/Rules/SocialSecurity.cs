/*
 * Validates a US social security number. It strips the separators from the 3-2-4 form, then checks
 * the length, known test numbers, the area, group and serial blocks, and finally that all nine
 * characters are digits. Each check has its own message and the first failure is returned.
 * Non-strings and blank values pass.
 */
using System;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Properties;
using System.Text;
using System.Text.RegularExpressions;

namespace CyvaTro.Efts.Validation.Rules
{
    public class SocialSecurity : ColumnValidationFunction
    {
        public SocialSecurity(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <summary>
        /// Unanchored, but it only runs on nine-character text, so a match means all nine
        /// characters are digits.
        /// </summary>
        private static readonly Regex SsnRegex = new(@"(?<SSN>\d{9})", RegexOptions.None, TimeSpan.FromMilliseconds(100));

        /// <inheritdoc />
        public override string Validate(object value)
        {
            if (value is not string text)
            {
                return null;
            }

            // get rid of the spaces and dashes
            text = RemoveDashes(text);

            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // check the length of the numbers (only non-space or number is a dash)
            if (text.Length != 9)
            {
                return ValidationMessages.SSN_InvalidLength;
            }

            if (text is "123456789" or "111111111")
            {
                return ValidationMessages.SSN_InvalidTest;
            }

            // Area numbers starting with 9, or equal to 000 or 666, are rejected.
            switch (text[0])
            {
                case '9':
                    return ValidationMessages.SSN_InvalidBeginning;

                case '0' when text[1] == '0' && text[2] == '0':
                    return ValidationMessages.SSN_InvalidBeginning;

                case '6' when text[1] == '6' && text[2] == '6':
                    return ValidationMessages.SSN_InvalidBeginning;
            }

            // Group digits 00 and, below, serial digits 0000 are rejected.
            if (text[3] == '0' && text[4] == '0')
            {
                return ValidationMessages.SSN_InvalidMiddle;
            }

            if (text[5] == '0' && text[6] == '0' && text[7] == '0' && text[8] == '0')
            {
                return ValidationMessages.SSN_InvalidEnding;
            }

            if (!SsnRegex.Match(text).Success)
            {
                return ValidationMessages.SSN_InvalidCharacters;
            }

            return null;
        }

        private static string RemoveDashes(string text)
        {
            // Any eleven-character string has its characters at index 3 and 6 dropped, whatever
            // they are: "123-45-6789" and "123 45 6789" both become "123456789". Other lengths are
            // only trimmed.
            if (text.Length == 11)
            {
                var sb = new StringBuilder();
                text = sb.Append(text.AsSpan(0, 3)).Append(text.AsSpan(4, 2)).Append(text.AsSpan(7, 4)).ToString();
            }

            return text.Trim();
        }
    }
}
