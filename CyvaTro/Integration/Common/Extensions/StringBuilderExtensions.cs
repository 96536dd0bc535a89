/*
 * Appends HTML break and horizontal-rule tags, or formatted lines, to a StringBuilder, each
 * returning it for chaining.
 */
using System.Text;

namespace CyvaTro.Integration.Common.Extensions;

public static class StringBuilderExtensions
{
    public static StringBuilder AppendHtmlBreak(this StringBuilder value)
    {
        return value.AppendLine("<br/>");
    }
    public static StringBuilder AppendHtmlLine(this StringBuilder value)
    {
        return value.AppendLine("<hr/>");
    }
    
    /// <summary>
    /// separator is used as a format string with each value as {0}, one line per value; for
    /// example, "- {0}" with "a" and "b" gives "- a" and "- b".
    /// </summary>
    public static StringBuilder AppendFormattedJoin(this StringBuilder stringBuilder, string separator, params string[] values)
    {
        foreach (string value in values)
        {
            stringBuilder.AppendFormat(separator, value).AppendLine();
        }

        return stringBuilder;
    }
}
