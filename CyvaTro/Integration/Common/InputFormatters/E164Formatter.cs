using System.Linq;

namespace CyvaTro.Integration.Common.InputFormatters;

public static class E164Formatter
{
    /// <summary>
    /// format to E.164 international standard of phone number
    /// </summary>
    public static string FormatE164(this string input)
    {
        // Blank input gives an empty string, never null.
        if (string.IsNullOrWhiteSpace(input))
            return string.Empty;

        // Keep only digits and limit to 15 characters
        var digits = new string(input.Where(ch => ch >= '0' && ch <= '9').Take(15).ToArray());

        // A leading 0 has no country code, so it yields empty. Example: "(1) 555-0100" gives
        // "+15550100". Digits past 15 are dropped.
        if (digits.Length == 0 || digits[0] == '0')
            return string.Empty;

        return $"+{digits}";
    }
}
