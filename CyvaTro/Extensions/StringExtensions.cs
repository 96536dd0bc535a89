using System.Linq;

namespace CyvaTro.Extensions;

/// <summary>
/// Null stays null: "(555) 123-4567" becomes "555 1234567".
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The text without the characters that are neither letters, digits nor white space (mask literals and the like).
    /// </summary>
    public static string RemoveSpecialChars(this string text) =>
        text is null ? null : new string(text.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());
}
