/*
 * Checks a height string whose first character is feet and whose next two are inches against a min
 * and max given in the same form. It checks the inches first, then the whole string against the
 * range, and both checks compare strings. Nulls and values shorter than three characters pass
 * without any check.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules
{
    public class Height : ColumnValidationFunction
    {
        private readonly string _min;
        private readonly string _max;
        private readonly bool _isZeroValid;
        private const string _inchesMin = "00";
        private const string _inchesMax = "11";

        public Height(ColumnValidation _columnValidation, string _min, string _max, bool _isZeroValid = false) : base(_columnValidation)
        {
            this._min = _min;
            this._max = _max;
            this._isZeroValid = _isZeroValid;
        }

        /// <inheritdoc />
        public override string? Validate(object value)
        {
            var height = value?.ToString();

            if (string.IsNullOrEmpty(height) || height.Length < 3)
            {
                return null;
            }

            // "000" is accepted only when the constructor allowed zero; otherwise it goes through
            // the normal inch and range checks.
            if (_isZeroValid && height == "000")
            {
                return null;
            }

            // Example with min "410" and max "611": "513" gives inches "13", which is above "11"
            // and fails here, while "510" passes both checks.
            var inches = height.Substring(1, 2);
            if (inches.CompareTo(_inchesMax) > 0
                || inches.CompareTo(_inchesMin) < 0)
            {
                return string.Format(Efts.Validation.Properties.Efts.Height_InvalidInches, _inchesMin, _inchesMax);
            }

            if (height.CompareTo(_max) > 0
                || height.CompareTo(_min) < 0)
            {
                // Shows each bound as feet and inches, so "410" is displayed as 4'10".
                return string.Format(Efts.Validation.Properties.Efts.Height_InvalidRange, $@"{_min[0]}'{_min.Substring(1, 2)}""", $@"{_max[0]}'{_max.Substring(1, 2)}""");
            }

            return null;
        }
    }
}
