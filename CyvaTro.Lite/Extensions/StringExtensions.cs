namespace CyvaTro.Lite.Extensions;

public static class StringExtensions
{
    /// <summary>Substring that stops at the end of the string instead of throwing.</summary>
    public static string SafeSubString(this string value, int startIndex, int length)
    {
        if (value is null || startIndex >= value.Length)
        {
            return string.Empty;
        }

        // Example: "abcdef", start 4, length 5 gives "ef". A negative start or length still
        // throws.
        return value.Substring(startIndex, Math.Min(length, value.Length - startIndex));
    }
}
