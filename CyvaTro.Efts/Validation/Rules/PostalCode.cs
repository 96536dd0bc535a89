/*
 * Checks only the length of a postal code. Null, non-string and empty values pass, and any other
 * string must have 5 to 10 characters: "12345" and "12345-6789" pass, "1234" fails.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules
{
    public class PostalCode : ColumnValidationFunction
    {
        #region 

        public PostalCode(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            string postalCode = value as string;

            if (string.IsNullOrEmpty(postalCode))
            {
                return null;
            }

            int length = postalCode.Length;

            if (length < 5 || length > 10)
            {
                return ValidationMessages.PostalCodeFormat;
            }

            return null;
        }
        #endregion
    }
}
