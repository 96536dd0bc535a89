/*
 * JSON boolean readers that accept loose forms: one shared reader returns true, false or null, the
 * plain converter maps null to false, and the nullable one keeps it.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// Reads true/false, a number (0 is false) or a string ("true", "on", "1", ...); an empty value is false.
/// </summary>
public class BoolConverter : JsonConverter<bool>
{
    /// <summary>
    /// Numbers count as true unless zero, e.g. 0.5 is true; strings are trimmed and lower-cased,
    /// and an unknown word like "maybe" throws.
    /// </summary>
    internal static bool? ReadNullable(ref Utf8JsonReader reader) => reader.TokenType switch
    {
        JsonTokenType.True => true,
        JsonTokenType.False => false,
        JsonTokenType.Number => reader.GetDouble() != 0,
        JsonTokenType.String when string.IsNullOrWhiteSpace(reader.GetString()) => null,
        JsonTokenType.String => reader.GetString()!.Trim().ToLowerInvariant() switch
        {
            "true" or "on" or "yes" or "1" => true,
            "false" or "off" or "no" or "0" => false,
            _ => throw new JsonException()
        },
        JsonTokenType.Null or JsonTokenType.None => null,
        _ => throw new JsonException()
    };

    /// <summary>
    /// Null, a blank string or a missing value all read as false.
    /// </summary>
    public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        ReadNullable(ref reader) ?? false;

    public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options) =>
        writer.WriteBooleanValue(value);
}

public class NullableBoolConverter : JsonConverter<bool?>
{
    /// <summary>
    /// With HandleNull set, the serializer passes JSON null to Read, which returns null rather than
    /// failing.
    /// </summary>
    public override bool HandleNull => true;

    public override bool? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        BoolConverter.ReadNullable(ref reader);

    public override void Write(Utf8JsonWriter writer, bool? value, JsonSerializerOptions options)
    {
        if (value == null)
            writer.WriteNullValue();
        else
            writer.WriteBooleanValue(value.Value);
    }
}
