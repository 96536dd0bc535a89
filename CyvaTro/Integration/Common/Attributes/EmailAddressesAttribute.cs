/*
 * Validates a string of e-mail addresses split on a configurable separator. Null or blank input is
 * accepted, and validation fails on the first address that MailAddress cannot parse.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Mail;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Integration.Common.Properties;

namespace CyvaTro.Integration.Common.Attributes;

/// <summary>
/// Attribute for multiple e-mail addresses in a comma separated string (with or without spaces).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
public class EmailAddressesAttribute : ValidationAttribute
{
    public EmailAddressesAttribute(char separator = ',') =>
        Separator = separator;

    public char Separator { get; set; }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        if (value == null)
            return ValidationResult.Success;

        string valueString = value.ToString();

        if (string.IsNullOrWhiteSpace(valueString))
            return ValidationResult.Success;

        string[] emails = valueString.Split(Separator).Trim();

        foreach (string email in emails)
        {
            if (!MailAddress.TryCreate(email, out _))
                return new ValidationResult(string.Format(Resources.EmailInvalid, email));
        }

        return ValidationResult.Success;
    }
}
