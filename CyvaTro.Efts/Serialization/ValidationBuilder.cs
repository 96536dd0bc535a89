/*
 * Turns a field or column rule's settings into the ordered list of checks run against it. A field
 * rule always gets an occurrence check, followed by its own rules. A column rule always gets a
 * mandatory check, a character-class check and a length check. After those come date, range, age,
 * regex and allowed-value checks, each only when its setting is present, and then the column's own
 * rules, in that order.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Validations;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Validations.FieldValidations;
using System.Collections.Generic;
using System.Dynamic;
using System.Xml.Serialization;
using Length = CyvaTro.Efts.Validations.ColumnValidations.Length;
using Numeric = CyvaTro.Efts.Validations.ColumnValidations.Numeric;

namespace CyvaTro.Efts.Serialization
{
    internal static class ValidationBuilder
    {
        public static FieldValidationFunction[] GetValidations(FieldValidation fieldValidation)
        {
            var fVal = new List<FieldValidationFunction>();
            // A null rule gives an empty array, not null.
            if (fieldValidation == null) return fVal.ToArray();
            var o = GetOccurrenceValidation(fieldValidation);
            if (o != null) fVal.Add(o);
            var r = fieldValidation.Rules;
            if (r != null) fVal.AddRange(r);
            return fVal.ToArray();
        }

        public static ColumnValidationFunction[] GetValidations(ColumnValidation columnValidation, EftsFile eftsFile)
        {
            var cVal = new List<ColumnValidationFunction>();
            if (columnValidation == null) return cVal.ToArray();
            var m = GetMandatoryValidation(columnValidation, eftsFile);
            if (m != null) cVal.Add(m);
            var c = GetCharacterValidation(columnValidation);
            if (c != null) cVal.Add(c);
            var l = GetLengthValidation(columnValidation);
            // Added in every case. For date columns, building this check also overwrites the
            // column's configured Length.
            cVal.Add(l);
            var d = GetDateValidation(columnValidation);
            if (d != null) cVal.Add(d);
            var b = GetBetweenValidation(columnValidation);
            if (b != null) cVal.Add(b);
            var a = GetAgeValidation(columnValidation);
            if (a != null) cVal.Add(a);
            var r = GetRegexValidation(columnValidation);
            if (r != null) cVal.Add(r);
            var v = GetAllowedValuesValidation(columnValidation);
            if (v != null) cVal.Add(v);
            var rules = columnValidation.Rules;
            if (rules != null) cVal.AddRange(rules);
            return cVal.ToArray();
        }

        private static Date GetDateValidation(ColumnValidation columnValidation)
        {
            // Only the character type "D" gets a date check.
            if (columnValidation.CharType == "D")
            {
                return new Date(columnValidation);
            }
            else
            {
                return null;
            }
        }

        private static Rules.Between GetBetweenValidation(ColumnValidation columnValidation)
        {
            if (columnValidation.Between != null)
            {
                return new Rules.Between(columnValidation);
            }
            else
            {
                return null;
            }
        }

        private static ColumnValidationFunction GetMandatoryValidation(ColumnValidation columnValidation, EftsFile eftsFile)
        {
            // Multi-row fields use the multi-row mandatory check. Only the single-row check
            // receives the file.
            if (columnValidation.ParentValidation.IsMultiRow)
            {
                return new MandatoryMultiRow(columnValidation);
            }
            else
            {
                return new Mandatory(columnValidation, eftsFile);
            }
        }

        private static Occurrences GetOccurrenceValidation(FieldValidation fieldValidation)
        {
            return new Occurrences(fieldValidation);
        }

        private static Length GetLengthValidation(ColumnValidation columnValidation)
        {
            // Date columns are forced to MinMax(8), replacing the configured length on the column
            // itself, so the change persists after this call.
            if (columnValidation.CharType == "D")
            {
                columnValidation.Length = new MinMax(8);
            }
            return new Length(columnValidation);
        }

        private static BetweenAge GetAgeValidation(ColumnValidation columnValidation)
        {
            if (columnValidation.Age == null)
            {
                return null;
            }
            else
            {
                return new BetweenAge(columnValidation);
            }
        }

        private static RegularExpression GetRegexValidation(ColumnValidation columnValidation)
        {
            if (columnValidation.Regex == null)
            {
                return null;
            }
            else
            {
                return new RegularExpression(columnValidation);
            }
        }

        private static AllowedValues GetAllowedValuesValidation(ColumnValidation columnValidation)
        {
            // Allowed values are checked only when Required is exactly true. Null or false leaves
            // the list unenforced.
            if (columnValidation.Values == null || columnValidation.Values.Required != true)
            {
                return null;
            }
            else
            {
                return new AllowedValues(columnValidation);
            }
        }

        private static ColumnValidationFunction GetCharacterValidation(ColumnValidation columnValidation)
        {
            // "D" and "N" both map to Numeric. "AS" and "ANS" switch to their multiline checks
            // only when Multiline is true. Any other code, including null, gets Alpha.
            switch (columnValidation.CharType)
            {
                case "D":
                    return new Numeric(columnValidation);
                case "AS":
                    if (columnValidation.Multiline == true)
                        return new AlphaSpecialMultiline(columnValidation);
                    else
                        return new AlphaSpecial(columnValidation);
                case "N":
                    return new Numeric(columnValidation);
                case "NS":
                    return new NumericSpecial(columnValidation);
                case "AN":
                    return new AlphaNumeric(columnValidation);
                case "ANS":
                    if (columnValidation.Multiline == true)
                        return new AlphaNumericSpecialMultiline(columnValidation);
                    else
                        return new AlphaNumericSpecial(columnValidation);
                default:
                    return new Alpha(columnValidation);
            }
        }
    }
}
