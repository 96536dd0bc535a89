/*
 * Checks a Canadian postal code written as letter, digit, letter, space, digit, letter, digit in
 * exactly seven characters. Null or empty values pass.
 */
using System;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using System.Text.RegularExpressions;
namespace CyvaTro.Efts.Validation.Rules
{
    public class PostalCodeCanadian : ColumnValidationFunction
    {
        #region 

        public PostalCodeCanadian(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            string postalCode = value as string;
            // The pattern has no anchors, but since the length is fixed at seven, a match has to
            // span the whole string, for example "K1A 0B1".
            Regex PCR = new Regex(@"\w\d\w\s\d\w\d", RegexOptions.None, TimeSpan.FromMilliseconds(100));
            // is the postal code empty? nothing to validate
            if (string.IsNullOrEmpty(postalCode))
            {
                return null;
            }
            else if (postalCode.Length != 7)
            {
                return ValidationMessages.PostalCodeFormat;
            }
            else if (!PCR.IsMatch(postalCode))
            {
                return ValidationMessages.PostalCodeFormat;
            }
            return null;
        }
        #endregion
    }
}
