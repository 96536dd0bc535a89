using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using TimeZoneConverter;

namespace CyvaTro.Integration.Common.Extensions;

public static class StringExtensions
{
    public static string RemoveCurrencySymbol(this string value)
    {
        // Check if the first character is a currency symbol using Unicode categories
        if (Regex.IsMatch(value, @"^\p{Sc}", RegexOptions.None, TimeSpan.FromMilliseconds(100)))
        {
            // Remove the currency symbol (only one character at the start)
            value = value.Remove(0, 1);
        }

        return value;
    }

    /// <summary>
    /// Puts a space before every uppercase letter after the first. "FirstName" becomes "First
    /// Name", and "ID" becomes "I D".
    /// </summary>
    public static string ToSentence(this string text)
    {
        char[] characters = text.SelectMany((c, i) => i > 0 && char.IsUpper(c)
            ? new[] { ' ', c }
            : new[] { c }).ToArray();

        return new string(characters);
    }

    public static string ToDashes(this string text) =>
        text.Replace(' ', '-');

    public static string FromDashes(this string text) =>
        text.Replace('-', ' ');

    public static string ToSafeInjectionAttack(this string text) =>
        text.Replace('\n', '_').Replace('\r', '_');

    public static string ToTitleCase(this string s)
    {
        TextInfo textInfo = CultureInfo.InvariantCulture.TextInfo;
        // Lowercasing first is needed because TextInfo.ToTitleCase leaves all-uppercase words
        // unchanged. For example, "JOHN SMITH" becomes "John Smith".
        return textInfo.ToTitleCase(s.ToLower());
    }

    public static string ToUnorderedList(this string[] text)
    {
        string list = "<div><ul>";

        text.ToList().ForEach(x =>
            {
                list += "<li>" + x + "</li>";
            }
        );
        list += "</ul></div>";

        return list;
    }

    /// <summary>
    /// Null and "" give null. A whitespace-only string gives "", not null.
    /// </summary>
    public static string SafeTrim(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        return text.Trim();
    }

    public static string RemoveWhitespace(this string text) =>
        new(text.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());

    /// <summary>
    /// For example, ("abcdef", 3) gives "abc" and ("ab", 3) gives "ab". An empty input gives null.
    /// </summary>
    public static string Shorten(this string text, int length)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        int actualLength = text.Length >= length ? length : text.Length;
        return text.Substring(0, actualLength);
    }

    /// <summary>
    /// Input is trimmed first, so "abc " and "abc" hash the same. The output is the 44-character
    /// Base64 form of the 32-byte digest.
    /// </summary>
    public static string ToHash(this string text) =>
        Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(text.Trim())));

    /// <summary>
    /// Expects a non-null string. A whitespace-only string gives null.
    /// </summary>
    public static string TrimNull(this string c)
    {
        string trimmedString = c.Trim();

        if (string.IsNullOrEmpty(trimmedString))
            return null;

        return trimmedString;
    }

    public static string SafeSubString(this string text, int startIndex)
    {
        if (text == null)
            return null;

        // Handles only startIndex → remaining length auto-calculated
        return text.SafeSubString(startIndex, text.Length - startIndex);
    }

    /// <summary>
    /// Returns a substring from the specified start index without throwing exceptions.
    /// If the start index or length exceeds the string bounds, it will be adjusted or return a safe value.
    /// </summary>
    /// <param name="text">The string to extract the substring from.</param>
    /// <param name="startIndex">The starting index of the substring.</param>
    /// <param name="length">The number of characters to include.</param>
    /// <returns>
    /// A substring of the original string, or an empty string if the start index is invalid.
    /// </returns>
    public static string SafeSubString(this string text, int startIndex, int length)
    {
        if (text == null)
            return null;

        // If start index is at or past the end, nothing to extract
        if (startIndex >= text.Length || length <= 0)
            return string.Empty;

        // Clamp the length so we never exceed the end of the string
        if (startIndex + length > text.Length)
            length = text.Length - startIndex;

        return text.Substring(startIndex, length);
    }

    /// <summary>
    /// Determines whether the string represented by this instance begins with the specified prefix,
    /// safely handling null or empty strings.
    /// </summary>
    /// <param name="text">The source string to compare.</param>
    /// <param name="value">The prefix to check for at the start of <paramref name="text"/>.</param>
    /// <returns>
    /// <c>true</c> if <paramref name="text"/> starts with <paramref name="value"/>; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Returns <c>false</c> when <paramref name="text"/> is null or empty,
    /// avoiding <see cref="NullReferenceException"/> when calling <see cref="string.StartsWith(string)"/>.
    /// </remarks>
    public static bool SafeStartsWith(this string text, string value)
    {
        if (string.IsNullOrEmpty(text))
            return false;

        // StartsWith(string) compares using the current culture.
        return text.StartsWith(value);
    }

    /// <summary>
    /// The offset is taken at the current instant, so it shifts with daylight saving. TZConvert
    /// accepts both IANA and Windows zone IDs.
    /// </summary>
    public static TimeSpan ToUtcOffset(this string timeZone) =>
        TZConvert.GetTimeZoneInfo(timeZone).GetUtcOffset(DateTime.UtcNow);


    /// <summary>
    /// Masks the specified amount of text, appending asterisks to overwrite the masked portion.
    /// </summary>
    /// <param name="text">The string to mask</param>
    /// <param name="length">How many characters from the end of the string remains unmasked</param>
    /// <returns>Masked text</returns>
    public static string ApplyMasking(this string text, int length)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        int requiredMaskLength = text.Length - length;

        if (requiredMaskLength < 0)
            return text;

        string replacedString = new('*', requiredMaskLength);
        string stringEnding = text[^length..];

        return replacedString + stringEnding;
    }

    /// <summary>
    /// Drops null and empty entries and returns a new array. A null or empty input gives an empty
    /// array.
    /// </summary>
    public static string[] Trim(this string[] text)
    {
        if (text == null || text.Length == 0)
            return [];

        return [.. text.Where(x => !string.IsNullOrEmpty(x))];
    }

    public static List<string> Trim(this List<string> text)
    {
        if (text == null)
            return [];

        return [.. text.Where(x => !string.IsNullOrEmpty(x))];
    }

    public static bool IsBase64(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return false;

        // The buffer is always large enough, because decoded Base64 is at most three quarters of
        // its character count.
        Span<byte> buffer = new(new byte[text.Length]);
        return Convert.TryFromBase64String(text, buffer, out _);
    }
}
