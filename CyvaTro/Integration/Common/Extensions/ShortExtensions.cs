/*
 * Parses a string into a nullable short: "123" gives true and 123, while "abc" or the overflowing
 * "70000" gives false and null.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class ShortExtensions
{
    public static bool TryParse(this string input, out short? value)
    {
        return TryParse<short>(input, short.TryParse, out value);
    }

    private static bool TryParse<T>(string input, TryParseFunc<T> tryParse, out T? value) where T : struct
    {
        bool success = tryParse(input, out var result);
        value = success ? result : null;
        return success;
    }

    private delegate bool TryParseFunc<T>(string input, out T value);
}
