/*
 * Validates a miscellaneous number by its two-letter prefix. AF and AS need digits only after the
 * hyphen, a fixed list of other prefixes allows uppercase letters or digits, and any other prefix
 * is rejected. Non-strings and values shorter than two characters pass.
 */
using System;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using System.Text.RegularExpressions;

namespace CyvaTro.Efts.Validation.Rules
{
    public class MiscellaneousNumber : ColumnValidationFunction
    {
        public MiscellaneousNumber(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <summary>
        /// Used by the listed prefixes: two uppercase letters, a hyphen, then one or more uppercase
        /// letters or digits, for example "PP-A123".
        /// </summary>
        private static readonly Regex MNU_Regex = new("^[A-Z]{2}-[0-9A-Z]+$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));
        /// <summary>
        /// Stricter than the general pattern: "AF-12" passes but "AF-1A" does not.
        /// </summary>
        private static readonly Regex AF_Regex = new("^AF-[0-9]+$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));
        private static readonly Regex AS_Regex = new("^AS-[0-9]+$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

        /// <inheritdoc />
        public override string Validate(object value)
        {
            if (value is not string text)
            {
                return null;
            }

            if (text.Length < 2)
            {
                return null;
            }

            // The prefix comparison is case-sensitive, so "af-12" falls to the default case and
            // gets the invalid-prefix message.
            var prefix = text[..2];

            switch (prefix)
            {
                case "AF":
                    if (!AF_Regex.Match(text).Success)
                    {
                        return ValidationMessages.MNU_InvalidAF;
                    }

                    break;

                case "AS":
                    if (!AS_Regex.Match(text).Success)
                    {
                        return ValidationMessages.MNU_InvalidAS;
                    }

                    break;

                case "BF":
                case "NS":
                case "PS":
                case "SS":
                case "AR":
                case "CI":
                case "CG":
                case "IO":
                case "MC":
                case "MD":
                case "MP":
                case "PP":
                case "NA":
                case "VA":
                    if (!MNU_Regex.Match(text).Success)
                    {
                        return ValidationMessages.MNU_InvalidCharacters;
                    }

                    break;

                default:
                    return ValidationMessages.MNU_InvalidPrefix;
            }

            return null;
        }
    }
}
