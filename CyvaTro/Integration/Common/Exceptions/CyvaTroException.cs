/*
 * Base exception that renders itself as HTML text. GetHtmlContent appends the structured errors
 * first, then the inner exceptions, then the stack trace. Subclasses supply the errors through the
 * protected virtual Errors list.
 */
using System.Net;
using System.Text;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Integration.Common.Models;

namespace CyvaTro.Integration.Common.Exceptions;

public class CyvaTroException : Exception
{
    public CyvaTroException()
    {
    }

    public CyvaTroException(string message)
        : base(message)
    {
    }

    public CyvaTroException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public virtual string Subject { get; set; } = "CyvaTro Exception";

    protected virtual List<Error> Errors { get; set; } = [];

    public string GetHtmlContent()
    {
        StringBuilder text = new();

        PrintErrors(this, text);
        this.PrintInnerExceptions(text);
        this.PrintStackTrace(text);

        return text.ToString();
    }

    private static void PrintErrors(CyvaTroException ex, StringBuilder text)
    {
        // With no errors nothing is written, not even the heading.
        if (ex.Errors.Count == 0)
            return;

        text.AppendLine("<b>Errors:</b>");
        text.AppendLine("<ul>");

        foreach (Error error in ex.Errors)
        {
            text.AppendLine("<li>");

            // Each item HTML-encodes its parts and omits a missing one, so reference R1 with
            // message Bad writes the bold Reference label, R1 and a dash, then Bad on its own
            // line.
            if (!string.IsNullOrEmpty(error.ReferenceId))
                text.AppendLine($"<b>Reference:</b> {WebUtility.HtmlEncode(error.ReferenceId)} - ");

            if (!string.IsNullOrEmpty(error.Message))
                text.AppendLine(WebUtility.HtmlEncode(error.Message));

            text.AppendLine("</li>");
        }

        text.AppendLine("</ul>");
    }
}
