using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.PRG;

/// <summary>
/// Reads an <see cref="object"/> as the plain value it holds (bool, long, double, DateTime, string) instead of a JsonElement,
/// so values kept across a post-redirect-get come back as they went in.
/// </summary>
public class SystemObjectConverter : JsonConverter<object>
{
    /// <summary>
    /// Integers are tried before doubles, so 42 comes back as long 42 while 4.2 and 1e3 come back
    /// as double. A string that parses as a date comes back as DateTime, not string.
    /// </summary>
    public override object? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True => true,
        JsonTokenType.False => false,
        JsonTokenType.Number when reader.TryGetInt64(out long number) => number,
        JsonTokenType.Number => reader.GetDouble(),
        JsonTokenType.String when reader.TryGetDateTime(out DateTime dateTime) => dateTime,
        JsonTokenType.String => reader.GetString(),
        _ => JsonDocument.ParseValue(ref reader).RootElement.Clone()
    };

    /// <summary>
    /// Writes by runtime type, so the value is serialized as what it holds rather than as object.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options) =>
        JsonSerializer.Serialize(writer, value, value.GetType(), options);
}
