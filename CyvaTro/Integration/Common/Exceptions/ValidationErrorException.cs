/*
 * Exception for validation failures with a ShowStackTrace flag that is true by default.
 */
namespace CyvaTro.Integration.Common.Exceptions;

public class ValidationErrorException : Exception
{
    public ValidationErrorException()
    {
    }

    /// <summary>
    /// The messages are joined with Environment.NewLine, so A and B become two lines of one
    /// message.
    /// </summary>
    public ValidationErrorException(string[] messages)
        : base(string.Join(Environment.NewLine, messages))
    {
    }

    public ValidationErrorException(string message, bool showStackTrace = true)
        : base(message) =>
        ShowStackTrace = showStackTrace;

    public ValidationErrorException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;
}
