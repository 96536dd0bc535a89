/*
 * Rejects a value that is null, empty, not a string or shorter than three characters. Any longer
 * string passes, because neither digits nor a maximum length are checked.
 */
using System.Windows.Controls;

namespace CyvaTro.UI.ValidationRules
{
    public class CardSecurityCodeRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string securityCode = value as string;

            if (string.IsNullOrEmpty(securityCode))
                return new ValidationResult(false, "The security code is required");

            if (securityCode.Length < 3)
                return new ValidationResult(false, "The security code is too short");

            return new ValidationResult(true, null);
        }
    }
}
