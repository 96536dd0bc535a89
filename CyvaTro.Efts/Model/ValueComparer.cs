/*
 * A JSON-bound rule that picks a field and column and tests a value against a list, using the
 * operator "=" or "!=".
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Model
{
    [DebuggerDisplay("{Field}-{Column}: {Values}")]
    public class ValueComparer
    {
        [JsonPropertyName("field")]
        public string? Field { get; set; }

        [JsonPropertyName("column")]
        public string? Column { get; set; }

        [JsonPropertyName("operator")]
        public string Operator { get; set; } = "=";

        [JsonPropertyName("values")]
        public string[] Values { get; set; } = Array.Empty<string>();

        /// <summary>
        /// A mnemonic without a column matches any comparer on the same field, whatever the
        /// comparer's column.
        /// </summary>
        public bool Matches(MnemonicInformation mnemonic)
        {
            return (Field == mnemonic.Field && Column == mnemonic.Column)
                   || (Field == mnemonic.Field && mnemonic.Column == null);
        }

        /// <summary>
        /// An empty list accepts any non-empty value. With "!=", an empty value also passes,
        /// because nothing is in the list. Any operator other than the two listed always returns
        /// false. For example, Values ["A"] with "!=" accepts "B".
        /// </summary>
        public bool Check(string? value)
        {
            if (Values.Length == 0 && !string.IsNullOrEmpty(value)) return true;
            if (Operator == "=" && Values.Contains(value)) return true;
            if (Operator == "!=" && !Values.Contains(value)) return true;

            return false;
        }
    }
}
