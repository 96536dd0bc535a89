/*
 * Returns a JSON number as the smallest of short, int or decimal that holds it; for example, 300
 * gives a short, 40000 an int and 2.5 a decimal.
 */
using System.Text.Json;

namespace CyvaTro.Integration.Common.Extensions;

public static class JsonElementExtensions
{
    public static object GetNumber(this JsonElement input)
    {
        if (input.TryGetInt16(out var int16))
        {
            return int16;
        }

        if (input.TryGetInt32(out var int32))
        {
            return int32;
        }

        return input.GetDecimal();
    }
}
