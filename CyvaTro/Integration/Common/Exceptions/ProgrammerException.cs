/*
 * Exception that EnumValueConverterConfiguration throws on repeated EnumValue values; its
 * ShowStackTrace flag defaults to true.
 */
namespace CyvaTro.Integration.Common.Exceptions;

public class ProgrammerException : Exception
{
    public ProgrammerException()
    {
    }

    public ProgrammerException(string message, bool showStackTrace = true)
        : base(message) =>
        ShowStackTrace = showStackTrace;

    public ProgrammerException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public bool ShowStackTrace { get; set; } = true;
}
