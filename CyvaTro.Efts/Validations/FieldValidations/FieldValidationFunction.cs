/*
 * Base for whole-field checks: subclasses hold the FieldValidation they were created with and
 * return a message from Validate(Field), or null on success.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Validations.FieldValidations
{
    public abstract class FieldValidationFunction
    {
        public bool ValidatesOnTargetUpdated { get; set; }
        public FieldValidation FieldValidation { get; set; }
        public abstract string Validate(Field field);
        protected FieldValidationFunction(FieldValidation fieldValidation)
        {
            FieldValidation = fieldValidation;
        }
    }
}
