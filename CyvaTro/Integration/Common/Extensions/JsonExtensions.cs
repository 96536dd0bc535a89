/*
 * Flattens nested JSON objects into one level with dot-joined keys; for example,
 * {"a":{"b":1},"c":[1,2]} becomes {"a.b":1,"c":"[1,2]"}.
 */
using System.Text.Json;

namespace CyvaTro.Integration.Common.Extensions;

public static class JsonExtensions
{
    public static string Flatten(string json)
    {
        using var document = JsonDocument.Parse(json);
        var result = new Dictionary<string, object?>();

        FlattenElement(document.RootElement, result, null);

        return JsonSerializer.Serialize(result);
    }

    /// <summary>
    /// Recursion only enters objects, so the root must be an object for every key to get a prefix.
    /// An empty nested object produces no key.
    /// </summary>
    private static void FlattenElement(JsonElement element, Dictionary<string, object?> result, string? prefix)
    {
        if (element.ValueKind == JsonValueKind.Object)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                var newKey = prefix == null ? property.Name : $"{prefix}.{property.Name}";
                FlattenElement(property.Value, result, newKey);
            }
        }
        else
        {
            // The indexer lets a later duplicate path overwrite an earlier one.
            result[prefix!] = GetValue(element);
        }
    }

    private static object? GetValue(JsonElement element)
    {
        // Whole numbers that fit in a long stay integers and other numbers become double; arrays
        // fall through to ToString, which gives their raw JSON text.
        return element.ValueKind switch
        {
            JsonValueKind.String => element.GetString(),
            JsonValueKind.Number when element.TryGetInt64(out long longValue) => longValue,
            JsonValueKind.Number => element.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null => null,
            _ => element.ToString()
        };
    }
}
