/*
 * Dictionary helpers that add a key only when it is absent, keeping any existing value, and copy a
 * dictionary into a new one with chosen keys placed first.
 */
using System.Collections.Generic;

namespace CyvaTro.Integration.Common.Extensions;

public static class DictionaryExtensions
{
    public static void AddIfMissing<Type, Type2>(this IDictionary<Type, Type2> dictionary, Type key, Type2 value)
    {
        if (dictionary.ContainsKey(key)) return;
        dictionary.Add(key, value);
    }

    /// <summary>
    /// Keys not in the source are skipped, and a repeated key lands only once. With entries a, b, c
    /// and keys c and x, the result runs c, a, b, relying on Dictionary enumerating in insertion
    /// order.
    /// </summary>
    public static Dictionary<TKey, TValue> MoveKeysToTop<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, params TKey[] keysToMove)
        where TKey : notnull
    {
        var result = new Dictionary<TKey, TValue>();

        // Add the keys to the top of the dictionary
        foreach (var key in keysToMove)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                result[key] = value;
            }
        }

        // Add the rest of the dictionary entries
        foreach (var kvp in dictionary)
        {
            if (!result.ContainsKey(kvp.Key))
            {
                result[kvp.Key] = kvp.Value;
            }
        }

        return result;
    }
}
