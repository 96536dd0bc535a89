/*
 * Exception whose message is built from a list of data-annotation validation results, one result
 * per line, with a ShowStackTrace flag that defaults to true.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace CyvaTro.Integration.Common.Exceptions;

public class ValidationResultException : Exception
{
    public ValidationResultException(List<ValidationResult> validationResults, bool showStackTrace = true)
        : base(GetValidationMessage(validationResults)) =>
        ShowStackTrace = showStackTrace;

    public ValidationResultException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;

    private static string GetValidationMessage(List<ValidationResult> validationResults)
    {
        // A null or empty list passes a null message to the base constructor, so Exception
        // supplies its default text.
        if (validationResults == null || validationResults.Count == 0)
            return null;

        StringBuilder stringBuilder = new();

        validationResults.ForEach(validationResult => stringBuilder.AppendLine(validationResult.ToString()));

        return stringBuilder.ToString();
    }
}
