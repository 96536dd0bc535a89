/*
 * Exception holding a summary message plus a list of error strings, which it can render together
 * as HTML.
 */
using System.Net;
using System.Text;

namespace CyvaTro.Integration.Common.Exceptions;

public class ValidationErrorsException : Exception
{
    public ValidationErrorsException()
    {
    }

    public ValidationErrorsException(string message, string[] errors)
        : base(message) =>
        Errors = errors;

    public ValidationErrorsException(string message, string[] errors, Exception innerException)
        : base(message, innerException) =>
        Errors = errors;

    public string[] Errors { get; set; }

    /// <summary>
    /// Builds a paragraph with the encoded message, then, when Errors is not null, a bullet list
    /// with one encoded item per error. The parameterless constructor leaves Errors null, so only
    /// the paragraph appears.
    /// </summary>
    public string HtmlMessage
    {
        get
        {
            StringBuilder text = new();

            text.AppendLine($"<p>{WebUtility.HtmlEncode(Message)}</p>");

            if (Errors != null)
            {
                text.AppendLine("<ul>");

                foreach (string error in Errors)
                {
                    text.AppendLine($"<li>{WebUtility.HtmlEncode(error)}</li>");
                }

                text.AppendLine("</ul>");
            }

            return text.ToString();
        }
    }
}
