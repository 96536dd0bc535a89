/*
 * Exception carrying a ShowStackTrace flag that is true by default and is set false only through
 * the message constructor or the property.
 */
namespace CyvaTro.Integration.Common.Exceptions;

public class TenantException : Exception
{
    public TenantException()
    {
    }

    public TenantException(string message, bool showStackTrace = true)
        : base(message) =>
        ShowStackTrace = showStackTrace;

    public TenantException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;
}
