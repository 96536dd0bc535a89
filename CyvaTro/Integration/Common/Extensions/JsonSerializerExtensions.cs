/*
 * Deserializes an object's string form into T with default serializer options; null input or any
 * exception returns false and leaves value at default.
 */
using System.Text.Json;

namespace CyvaTro.Integration.Common.Extensions;

public static class JsonSerializerExtensions
{
    public static bool TryDeserialize<T>(object? json, out T? value)
    {
        value = default;

        if (json is null)
        {
            return false;
        }

        try
        {
            value = JsonSerializer.Deserialize<T>(json.ToString()!);
            return true;
        }
        catch (Exception)
        {
            value = default;
            return false;
        }
    }
}
