/*
 * Checks that a string value matches the column's DateFormat exactly under the invariant culture;
 * null and non-string values pass.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System;
using System.Globalization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class Date : ColumnValidationFunction
    {
        public Date(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;

            if (s == null)
                return null;

            // A column without a DateFormat fails every string with NoDateFormat rather than
            // letting it pass.
            if (string.IsNullOrEmpty(ColumnValidation.DateFormat))
            {
                return string.Format(ValidationMessages.NoDateFormat, this.ColumnValidation.Name);
            }

            // Exact parsing rejects extra text and impossible dates; with format yyyyMMdd, day 31
            // in a 30-day month fails.
            if (!DateTime.TryParseExact(s, ColumnValidation.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            {
                return string.Format(ValidationMessages.DateInvalidFormat, this.ColumnValidation.Name, this.ColumnValidation.DateFormat);
            }

            return null;
        }
    }
}
