/*
 * Passes null, non-string and empty values, and otherwise accepts text only if MailAddress can
 * parse it. On failure it returns a fixed English message rather than a resource string.
 */
using System.Net.Mail;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

public class Email : ColumnValidationFunction
{
    public Email(ColumnValidation columnValidation) : base(columnValidation)
    {
    }

    public override string? Validate(object? value)
    {
        if (value is not string emailText)
            return null;

        if (string.IsNullOrEmpty(emailText))
            return null;

        if (MailAddress.TryCreate(emailText, out _))
            return null;

        return "The string is not a valid email address.";
    }
}
