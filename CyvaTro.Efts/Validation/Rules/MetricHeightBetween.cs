/*
 * Rejects a whole-number height outside 91 to 251 inclusive, with a message that names both
 * bounds. Null values and values that don't parse as an int pass, so only the range is checked
 * here.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules
{
    public class MetricHeightBetween : ColumnValidationFunction
    {
        /// <summary>
        /// Minimum height
        /// </summary>
        private const int MinHeight = 91;

        /// <summary>
        /// Maximum height
        /// </summary>
        private const int MaxHeight = 251;

        /// <inheritdoc />
        public MetricHeightBetween(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        #region Overrides of ColumnValidationFunction

        /// <inheritdoc />
        public override string Validate(object value)
        {
            // No value to validate
            if (value == null)
            {
                return null;
            }

            // Examples: "90" fails, "91" and "251" pass, and "1.75" does not parse and passes.
            if (int.TryParse(value.ToString(), out var height))
            {
                // Height is outside of the valid range
                if (height < MinHeight || height > MaxHeight)
                {
                    return string.Format(ValidationMessages.HGT_InvalidValueMetric, MinHeight, MaxHeight);
                }
            }

            return null;
        }

        #endregion Overrides of ColumnValidationFunction
    }
}
