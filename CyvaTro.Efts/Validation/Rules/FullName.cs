/*
 * Validates a name written "Last, First", "Last, First Middle" or "Last, First Middle Suffix",
 * trying the most specific pattern first, then limits first and last names to 30 characters.
 * Subclasses can swap the patterns and message through the virtual properties and add checks, such
 * as ValidateSuffix, in AdditionalValidation.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using System.Text.RegularExpressions;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

public class FullName : ColumnValidationFunction
{
    protected const string FirstNameFormat = "(?<First>[A-Za-z\\-]+)";
    protected const string FirstNameSpaceFormat = "(?<First>[A-Za-z\\- ]+)";
    protected const string MiddleNameFormat = "(?<Middle>[A-Za-z\\-]+)";
    protected const string LastNameFormat = "(?<Last>[A-Za-z\\-]+)";
    protected const string LastNameSpaceFormat = "(?<Last>[A-Za-z\\- ]+)";
    protected const string SuffixFormat = "(?<Suffix>[A-Za-z\\-]+)";

    public FullName(ColumnValidation columnValidation) : base(columnValidation)
    {
    }

    public override string? Validate(object? value)
    {
        if (value == null)
            return null;

        // Unlike null, a value that is not a string fails with the format message.
        if (value is not string text)
            return ValidationMessage;

        // Order matters: only the two-part pattern allows spaces in First, so "Smith, John Paul
        // Adam Jr" fails the stricter patterns and passes with First "John Paul Adam Jr".
        var match = LastFirstMiddleSuffixRegex.Match(text);

        if (!match.Success)
            match = LastFirstMiddleRegex.Match(text);
        if (!match.Success)
            match = LastFirstRegex.Match(text);

        if (!match.Success)
            return ValidationMessage;

        var validationReturn = ValidateFirstName(match.Groups["First"].Value);

        if (!string.IsNullOrEmpty(validationReturn))
            return validationReturn;

        validationReturn = ValidateLastName(match.Groups["Last"].Value);

        if (!string.IsNullOrEmpty(validationReturn))
            return validationReturn;

        // Middle and Suffix are not checked here; the match is passed on so an override can
        // inspect those groups.
        return AdditionalValidation(match, value);
    }

    protected virtual string? AdditionalValidation(Match match, object value)
    {
        return null;
    }

    private static string? ValidateFirstName(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        if (text.Length > 30)
            return ValidationMessages.FirstNameTooLong;

        return null;
    }

    private static string? ValidateLastName(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        if (text.Length > 30)
            return ValidationMessages.LastNameTooLong;

        return null;
    }

    protected static string? ValidateSuffix(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        switch (text.ToUpperInvariant())
        {
            case "JR":
            case "SR":
            case "II":
            case "IV":
            case "IX":
            case "VI":
            case "III":
            case "VII":
            case "VIII":
            case "I":
            case "V":
            case "X":
                return null;
            default:
                return ValidationMessages.InvalidSuffix;
        }

    }

    /// <summary>
    /// Each property builds a new Regex on every access; a match running past 100 milliseconds
    /// throws RegexMatchTimeoutException.
    /// </summary>
    protected virtual Regex LastFirstMiddleSuffixRegex => new Regex("^(?<Last>[A-Za-z\\- ]+),\\s*(?<First>[A-Za-z\\-]+)\\s(?<Middle>[A-Za-z\\-]+)\\s(?<Suffix>[A-Za-z\\-]+)$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

    protected virtual Regex LastFirstMiddleRegex => new Regex("^(?<Last>[A-Za-z\\- ]+),\\s*(?<First>[A-Za-z\\-]+)\\s(?<Middle>[A-Za-z\\-]+)$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

    /// <summary>
    /// The "\s*" after the comma lets "Smith,John" match with no space.
    /// </summary>
    protected virtual Regex LastFirstRegex => new Regex("^(?<Last>[A-Za-z\\- ]+),\\s*(?<First>[A-Za-z\\- ]+)$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

    protected virtual string ValidationMessage => ValidationMessages.NAM_Format;
}
