using System;
using System.Collections.Generic;
using System.Linq;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Classes
{
    /// <summary>
    /// Splits free text into name parts. It accepts "Last,Given..." or "First Middle... Last"
    /// order, each with an optional trailing suffix.
    /// </summary>
    public class NameParse : INameParse
    {
        /// <summary>
        /// Matching ignores case, so "jr" and "JR" both count. Periods are not removed, so "Jr." is
        /// not treated as a suffix.
        /// </summary>
        private static readonly HashSet<string> Suffixes = new(StringComparer.OrdinalIgnoreCase)
        {
            "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "JR", "SR"
        };

        public Name Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank input leaves every part null, while the other paths fill missing parts
                // with empty strings.
                return new Name();
            }

            // Normalize spacing
            var working = text.Trim();

            // Detect trailing suffix even in comma form (e.g., "Smith,John Tom, Jr")
            var trimmedSuffix = ExtractTrailingSuffix(ref working);

            // If there's a comma, we treat it as [Last, First Middle Middle...]
            if (working.Contains(','))
            {
                // The suffix has already been removed, so the comma split sees only name text.
                return ParseCommaForm(working, trimmedSuffix);
            }

            // No comma: we assume we have normal order: First [Middle...] Last [Suffix]
            return ParseNoCommaForm(working, trimmedSuffix);
        }

        private static Name ParseCommaForm(string text, string suffix)
        {
            // Split only on first comma
            var parts = text.Split(',', 2, StringSplitOptions.TrimEntries);

            // Only the first comma separates Last. Any later commas stay inside the given names.
            var last = parts.Length > 0 ? parts[0] : string.Empty;
            var givens = parts.Length > 1 ? Tokenize(parts[1]) : new List<string>();

            // First is the first given token; Middle is the rest joined
            var first = givens.Count > 0 ? givens[0] : string.Empty;
            var middle = givens.Count > 1 ? string.Join(' ', givens.Skip(1)) : string.Empty;

            return new Name
            {
                First = first,
                Middle = middle,
                Last = last,
                Suffix = suffix ?? string.Empty
            };
        }

        private static Name ParseNoCommaForm(string text, string suffix)
        {
            var tokens = Tokenize(text);
            if (tokens.Count == 0)
            {
                return new Name { Suffix = suffix ?? string.Empty };
            }

            if (tokens.Count == 1)
            {
                // Only a single token => treat it as Last (common in some systems)
                return new Name
                {
                    First = string.Empty,
                    Middle = string.Empty,
                    Last = tokens[0],
                    Suffix = suffix ?? string.Empty
                };
            }

            if (tokens.Count == 2)
            {
                // Two tokens: First Last
                return new Name
                {
                    First = tokens[0],
                    Middle = string.Empty,
                    Last = tokens[1],
                    Suffix = suffix ?? string.Empty
                };
            }

            // 3+ tokens: First [Middle...] Last
            var first = tokens[0];
            var last = tokens[^1];
            // Take(Count - 2) drops the first and last tokens. For example, "John Paul Tom Smith"
            // gives Middle "Paul Tom".
            var middle = string.Join(' ', tokens.Skip(1).Take(tokens.Count - 2));

            return new Name
            {
                First = first,
                Middle = middle,
                Last = last,
                Suffix = suffix ?? string.Empty
            };
        }

        /// <summary>
        /// Removes a recognized suffix from the end and returns it, or returns null if there is
        /// none. At least two tokens are required, so a lone "Jr" stays as the name. "John V"
        /// parses to Last "John", Suffix "V".
        /// </summary>
        private static string ExtractTrailingSuffix(ref string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var tokens = Tokenize(text);
            if (tokens.Count < 2)
            {
                return null;
            }

            var candidate = tokens[^1]; // last token

            if (!Suffixes.Contains(candidate))
            {
                return null;
            }

            // Remove that final token and rebuild string with single spaces
            tokens.RemoveAt(tokens.Count - 1);
            // Runs of spaces are collapsed only when a suffix was found. Otherwise the text is
            // returned unchanged.
            text = string.Join(' ', tokens);
            return candidate; // return the suffix token that we matched (preserving original case)
        }

        /// <summary>
        /// Only the space character separates tokens, so tabs and other whitespace stay inside
        /// tokens.
        /// </summary>
        private static List<string> Tokenize(string text)
        {
            // Splits on spaces, avoiding empty entries
            return text
                .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Where(t => t.Length > 0)
                .ToList();
        }
    }
}
