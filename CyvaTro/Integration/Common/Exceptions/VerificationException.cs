/*
 * Exception for failed verification with a ShowStackTrace flag that is true by default and is
 * cleared only through the message constructor or the property.
 */
namespace CyvaTro.Integration.Common.Exceptions;

public class VerificationException : Exception
{
    public VerificationException()
    {
    }

    public VerificationException(string message, bool showStackTrace = true)
        : base(message) =>
        ShowStackTrace = showStackTrace;

    public VerificationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;
}
