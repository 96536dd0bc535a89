/*
 * Adds small int helpers: parsing into a nullable int, integer powers by repeated multiplication,
 * and English words for a number.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class IntegerExtensions
{
    /// <summary>
    /// "12" gives true with a value of 12, and "abc" gives false with a value of null.
    /// </summary>
    public static bool TryParse(this string input, out int? value)
    {
        return TryParse<int>(input, int.TryParse, out value);
    }

    private delegate bool TryParseFunc<T>(string input, out T value);

    private static bool TryParse<T>(string input, TryParseFunc<T> tryParse, out T? value) where T : struct
    {
        var success = tryParse(input, out var result);
        value = success ? result : null;
        return success;
    }

    public static long Pow(this int baseNumber, int exponent)
    {
        // Multiplies exponent copies of the base into a long that starts at 1, so 2.Pow(10) is
        // 1024 and any exponent of 0 gives 1. A negative exponent makes Enumerable.Repeat throw.
        return Enumerable.Repeat(baseNumber, exponent).Aggregate(1L, (a, b) => a * b);
    }

    /// <summary>
    /// Works recursively in bands below 20, 100, 1000 and above. For example, 1234 becomes "One
    /// Thousand" plus ToWords(234), giving "One Thousand Two Hundred And Thirty Four". Negative
    /// input indexes the words array below zero and throws.
    /// </summary>
    public static string ToWords(this int baseNumber)
    {
        var words = new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        var tens = new[] { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        if (baseNumber < 20)
        {
            return words[baseNumber];
        }

        if (baseNumber < 100)
        {
            return tens[baseNumber / 10] + (baseNumber % 10 > 0 ? " " + ToWords(baseNumber % 10) : "");
        }

        if (baseNumber < 1000)
        {
            // "And" is added only inside the hundreds band, so 105 becomes "One Hundred And Five"
            // while 1005 becomes "One Thousand Five".
            return words[baseNumber / 100] + " Hundred" + (baseNumber % 100 > 0 ? " And " + ToWords(baseNumber % 100) : "");
        }

        return ToWords(baseNumber / 1000) + " Thousand" + (baseNumber % 1000 > 0 ? " " + ToWords(baseNumber % 1000) : "");
    }
}
