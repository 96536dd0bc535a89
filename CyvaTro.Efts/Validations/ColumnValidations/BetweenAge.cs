/*
 * Checks that the age computed by the Age extension from a date lies within the column's Age
 * minimum and maximum. The date can come as a DateTime or as a string in yyyyMMdd form.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System;
using System.Globalization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class BetweenAge : ColumnValidationFunction
    {
        public BetweenAge(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            int? min = ColumnValidation.Age.Minimum;
            int? max = ColumnValidation.Age.Maximum;
            if (value is DateTime time)
            {
                int age = time.Age();
                // A null bound makes its comparison false, so that side is unbounded; with minimum
                // 18 and maximum 65, an age of 17 or 66 gives the message.
                if (age < min || age > max)
                {
                    return string.Format(ValidationMessages.BetweenAgeValidation, ColumnValidation.Age, min, max);
                }
            }

            // A string that does not parse exactly as yyyyMMdd, or a value of any other type,
            // produces no message.
            if (value is string source
#pragma warning disable IDE0010 // Add missing cases
                && DateTime.TryParseExact(source, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
#pragma warning restore IDE0010 // Add missing cases
            {
                int age = time.Age();
                if (age < min || age > max)
                {
                    return string.Format(ValidationMessages.BetweenAgeValidation, ColumnValidation.Age, min, max);
                }
            }

            return null;
        }
    }
}
