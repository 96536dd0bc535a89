using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules
{
    /// <summary>
    /// Number of Results to individual
    /// </summary>
    public class ResultCopies : ColumnValidationFunction
    {
        private readonly ColumnValidation _apostilleCountryValidation;
        private readonly ColumnValidation _apostilleCopiesValidation;

        #region N245

        public ResultCopies(ColumnValidation columnValidation, ColumnValidation _apostilleCountryValidation, ColumnValidation _apostilleCopiesValidation) : base(columnValidation)
        {
            this._apostilleCountryValidation = _apostilleCountryValidation;
            this._apostilleCopiesValidation = _apostilleCopiesValidation;
        }

        /// <inheritdoc />
        /// <remarks>
        /// If APS (Apostille Number) had data, then REQU3 (Copies for Individuals) must contain a value greater than
        /// what is in APC (Apostille Copies).
        /// </remarks>
        public override string Validate(object value)
        {
            // Nothing is required unless the apostille country column has data.
            if (string.IsNullOrEmpty(_apostilleCountryValidation.Get(0)))
            {
                return null;
            }

            // An unparsable apostille copy count skips the rule.
            if (!int.TryParse(_apostilleCopiesValidation.Get(0), out var apostilleCopies))
            {
                return null;
            }

            // Missing or non-numeric request copies count as 0, so any positive apostille count
            // fails.
            if (!int.TryParse(value?.ToString(), out var requestCopies))
            {
                requestCopies = 0;
            }

            // Equal counts pass, e.g. with 2 apostille copies a request of 2 passes and 1 fails.
            if (requestCopies < apostilleCopies)
            {
                return string.Format(ValidationMessages.ResultCopies_InvalidValue, apostilleCopies);
            }

            return null;
        }

        #endregion
    }
}
