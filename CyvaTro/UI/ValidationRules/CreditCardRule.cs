/*
 * Validates a card number in three steps: it strips spaces and hyphens, detects the card brand
 * with CreditCardTypeService, and checks the length that brand allows. Only Visa, MasterCard,
 * American Express and Discover can pass. Any other detected brand, or an undetected number,
 * always fails.
 */
using CyvaTro.Presentation.Enums;
using CyvaTro.Presentation.Services.CreditCard;
using System;
using System.Windows.Controls;

namespace CyvaTro.UI.ValidationRules
{
    public class CreditCardRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string creditCardNumber = value as string;

            if (string.IsNullOrEmpty(creditCardNumber))
                return new ValidationResult(false, "The credit card number is required");

            // Removing the separators first means "4111 1111-1111 1111" is counted as 16
            // characters.
            creditCardNumber = creditCardNumber.Replace(" ", "").Replace("-", "");

            var creditCardTypeService = new CreditCardTypeService();
            CreditCardType? result = creditCardTypeService.DetectCardFull(creditCardNumber).CreditCardType;

            if (result != null)
            {
                switch (result)
                {
                    case CreditCardType.Visa:
                        // Visa accepts exactly 13, 16 or 19 characters, so 14, 15, 17 and 18 fail.
                        if (creditCardNumber.Length == 13 || creditCardNumber.Length == 16 || creditCardNumber.Length == 19)
                            return new ValidationResult(true, null);
                        return new ValidationResult(false, "A VISA must be 13, 16 or 19 digits long");

                    case CreditCardType.MasterCard:
                        if (creditCardNumber.Length == 16)
                            return new ValidationResult(true, null);
                        return new ValidationResult(false, "A MasterCard must be 16 digits long");

                    case CreditCardType.AmericanExpress:
                        if (creditCardNumber.Length == 15)
                            return new ValidationResult(true, null);
                        return new ValidationResult(false, "An American Express card must be 15 digits long");

                    // Discover accepts any length from 16 through 19 inclusive.
                    case CreditCardType.Discover:
                        if (creditCardNumber.Length < 16)
                            return new ValidationResult(false, "A Discover card must be longer");
                        if (creditCardNumber.Length > 19)
                            return new ValidationResult(false, "A Discover card must be shorter");
                        return new ValidationResult(true, null);
                }
            }

            // This is reached when no brand was detected or the brand is not one of the four
            // cases. A number of 12 characters or fewer gets the too-short message. A longer one
            // gets the not-accepted message.
            if (creditCardNumber.Length < 13)
            {
                return new ValidationResult(false, "The credit card number is too short");
            }

            return new ValidationResult(false, "This type of credit card is not accepted by CyvaTro");
        }
    }
}
