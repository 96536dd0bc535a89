/*
 * Exception for a missing item with a ShowStackTrace flag, which stays true unless the message
 * constructor or the property sets it false.
 */
namespace CyvaTro.Integration.Common.Exceptions;

public class NotFoundException : Exception
{
    public NotFoundException()
    {
    }

    public NotFoundException(string message, bool showStackTrace = true)
        : base(message) =>
        ShowStackTrace = showStackTrace;

    public NotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;
}
