/*
 * Reads GUIDs leniently and writes them as strings; empty input becomes Guid.Empty instead of an
 * error.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// Reads a GUID string; an empty or null value is <see cref="Guid.Empty"/>.
/// </summary>
public class GuidConverter : JsonConverter<Guid>
{
    public override Guid Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Since Guid is a value type, the serializer passes JSON null here, and it becomes
        // Guid.Empty.
        if (reader.TokenType == JsonTokenType.Null || reader.TokenType == JsonTokenType.None)
            return Guid.Empty;

        if (reader.TokenType == JsonTokenType.String && string.IsNullOrWhiteSpace(reader.GetString()))
            return Guid.Empty;

        // Any other string that does not parse, and any number or boolean, ends in JsonException.
        if (reader.TokenType == JsonTokenType.String && Guid.TryParse(reader.GetString(), out Guid result))
            return result;

        throw new JsonException();
    }

    /// <summary>
    /// Writes the standard hyphenated form.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, Guid value, JsonSerializerOptions options) => writer.WriteStringValue(value);
}
