/*
 * Base for per-value column checks: each subclass keeps the ColumnValidation it was built with and
 * returns a message from Validate, or null when the value passes.
 */
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public abstract class ColumnValidationFunction
    {
        /// <summary>
        /// Walks two ParentValidation links up from the column rule and yields null if any link is
        /// missing.
        /// </summary>
        public RecordTypeValidation RecordTypeValidation => this.ColumnValidation?.ParentValidation?.ParentValidation;
        public ColumnValidation ColumnValidation { get; set; }
        public string TargetField { get; set; }

        public abstract string Validate(object value);
        protected ColumnValidationFunction(ColumnValidation columnValidation)
        {
            this.ColumnValidation = columnValidation;
        }
    }
}
