/*
 * For values that start with PI, checks that the part after the first hyphen has at least nine
 * characters. Null values, non-strings and other prefixes pass.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules
{
    public class MiscIdNumberValidation : ColumnValidationFunction
    {
        #region

        /// <inheritdoc />
        public MiscIdNumberValidation(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            string miscIdNum = value as string;

            // Validation rule only applies when miscIdNum begins with 'PI'
            if (miscIdNum != null && miscIdNum.StartsWith("PI"))
            {
                // For "PI-123456789" (12 characters, hyphen at index 2) this is 12-2-1=9. With no
                // hyphen, IndexOf returns -1 and the whole string is taken.
                int taxpayerIdLength = miscIdNum.Length - miscIdNum.IndexOf('-') - 1;
                string taxpayerIdNum = miscIdNum.Substring(miscIdNum.Length - taxpayerIdLength);

                // return error message if taxpayerIdNum is less than 9 characters
                if (taxpayerIdNum.Length < 9)
                {
                    return "The Taxpayer Identification Number must be exactly 9 digits";
                }
            }
            return null;
        }

        #endregion
    }
}
