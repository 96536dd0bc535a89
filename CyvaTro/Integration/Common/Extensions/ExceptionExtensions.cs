/*
 * Turns exceptions into text: a plain or HTML-encoded message, a chain of messages joined by a
 * separator, or an HTML report that walks from the outer exception to its innermost one. The
 * report lists each exception's type, message, subclass-specific properties and Data entries, then
 * the outer stack trace. Simple detail values are printed directly, and for other objects one
 * level of simple properties is listed.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace CyvaTro.Integration.Common.Extensions;

public static class ExceptionExtensions
{
    public static string GetHtmlMessage(this Exception ex)
    {
        // Only the innermost exception's message is shown. A message containing
        // Environment.NewLine becomes a list with one item per line, and other line endings are
        // not split.
        ex = ex.GetBaseException();
        var text = ex.Message;
        if (!text.Contains(Environment.NewLine)) return WebUtility.HtmlEncode(text);

        var builder = new StringBuilder();
        builder.AppendLine("<ul>");
        var parts = text.Split(Environment.NewLine, StringSplitOptions.None);
        foreach (var part in parts) builder.AppendLine($"<li>{WebUtility.HtmlEncode(part)}</li>");
        builder.AppendLine("</ul>");
        return builder.ToString();
    }
    
    public static string? GetAllExceptionMessages(this Exception? ex, string separator = ": ")
    {
        if (ex == null) return null;
        var result = new StringBuilder();
        // Inside the substitution braces, Exception? can't be checked for whether it's null, hence the ! for the compiler.
        if (!string.IsNullOrEmpty(ex.Message)) result.Append(ex.Message);
        // An empty outer message is skipped, yet each inner message still gets the separator, so
        // the result can start with it. An outer "Failed" with an inner "Timeout" gives "Failed:
        // Timeout".
        while (ex.InnerException is not null)
        {
            ex = ex.InnerException;
            result.Append($"{separator}{ex.Message!}");
        }

        return result.ToString();
    }

    /// <summary>
    /// Used for error logging and email body
    /// Including stack trace and data
    /// </summary>
    public static string GetHtmlContent(this Exception ex)
    {
        var text = new StringBuilder();

        // Every exception in the chain gets its own section, but the stack trace comes from the
        // outer exception only.
        PrintInnerExceptions(ex, text);
        PrintStackTrace(ex, text);

        return text.ToString();
    }

    public static void PrintInnerExceptions(this Exception? ex, StringBuilder text)
    {
        while (ex != null)
        {
            text.AppendLine($"<b>Exception Type:</b> {ex?.GetType()?.Name ?? "Exception"}");
            text.AppendHtmlBreak();

            text.AppendLine($"<b>Message:</b> {WebUtility.HtmlEncode(ex?.Message ?? "No message")}");
            text.AppendHtmlBreak();

            PrintExceptionDetails(ex, text);
            ex = ex.InnerException;
        }
    }

    private static void PrintExceptionDetails(Exception? ex, StringBuilder text)
    {
        // Properties declared by Exception itself are left out, but a property a subclass
        // overrides counts as declared by that subclass and so shows up. Indexers are excluded
        // because they can't be read without arguments.
        var details = ex?.GetType()?
            .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
            .Where(property => property.DeclaringType != typeof(Exception) && property.GetIndexParameters().Length == 0)
            .Select(property => new { property.Name, Value = GetPropertyValue(ex, property) })
            .Where(detail => detail.Value != null)
            .ToList();

        // Nothing is written when there are neither details nor Data entries.
        if ((details == null || details.Count == 0) && ex?.Data.Count == 0)
        {
            return;
        }

        text.AppendLine("<b>Details:</b>");
        text.AppendLine("<ul>");

        if (details is not null)
        {
            foreach (var detail in details)
            {
                PrintDetail(text, detail.Name, detail.Value);
            }
        }

        if (ex?.Data is not null)
        {
            foreach (System.Collections.DictionaryEntry entry in ex.Data)
            {
                PrintDetail(text, entry.Key?.ToString() ?? "Data", entry.Value);
            }
        }

        text.AppendLine("</ul>");
        text.AppendHtmlBreak();
    }

    /// <summary>
    /// When a getter throws, reflection surfaces it as TargetInvocationException. The detail then
    /// becomes null and is dropped.
    /// </summary>
    private static object? GetPropertyValue(Exception? ex, System.Reflection.PropertyInfo property)
    {
        try
        {
            return property.GetValue(ex);
        }
        catch (System.Reflection.TargetInvocationException)
        {
            return null;
        }
    }

    private static void PrintDetail(StringBuilder text, string name, object? value)
    {
        if (value is null)
        {
            return;
        }

        if (IsSimpleValue(value))
        {
            text.AppendLine($"<li><b>{WebUtility.HtmlEncode(name)}:</b> {WebUtility.HtmlEncode(value.ToString())}</li>");
            return;
        }

        // Only one level is expanded: properties of the value that are null or themselves complex
        // are left out. If none remain, the value's ToString is shown instead.
        var childDetails = value.GetType()?
            .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
            .Where(property => property.GetIndexParameters().Length == 0)
            .Select(property => new { property.Name, Value = property.GetValue(value) })
            .Where(detail => detail.Value != null && IsSimpleValue(detail.Value))
            .ToList();

        if (childDetails is null || childDetails.Count == 0)
        {
            text.AppendLine($"<li><b>{WebUtility.HtmlEncode(name)}:</b> {WebUtility.HtmlEncode(value.ToString())}</li>");
            return;
        }

        text.AppendLine($"<li><b>{WebUtility.HtmlEncode(name)}:</b>");
        text.AppendLine("<ul>");

        foreach (var childDetail in childDetails)
        {
            text.AppendLine($"<li><b>{childDetail.Name}:</b> {WebUtility.HtmlEncode(childDetail.Value?.ToString())}</li>");
        }

        text.AppendLine("</ul>");
        text.AppendLine("</li>");
    }

    private static bool IsSimpleValue(object value)
    {
        var type = value.GetType();
        // decimal, DateTime, DateTimeOffset, Guid and Uri are not primitive types in .NET, so they
        // are listed explicitly so that they print as plain text.
        return type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is DateTime
            || value is DateTimeOffset || value is Guid || value is Uri;
    }

    public static void PrintStackTrace(this Exception? ex, StringBuilder text)
    {
        // An exception that was never thrown has a null stack trace, so it gets no stack trace
        // section.
        if (ex?.StackTrace == null)
        {
            return;
        }

        text.AppendLine("<b>Stack Trace:</b>");
        text.AppendHtmlBreak();
        text.AppendLine("<ul>");

        var parts = ex.StackTrace.Split(Environment.NewLine, StringSplitOptions.None);
        foreach (var part in parts)
        {
            text.AppendLine($"<li>{part}</li>");
        }

        text.AppendLine("</ul>");
    }
}
