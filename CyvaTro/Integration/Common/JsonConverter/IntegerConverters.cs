/*
 * Lenient integer readers: IntegerReader reads a JSON number or numeric string as a long or null,
 * and each converter narrows it with a checked cast, using 0 for null in the plain converters and
 * keeping null in the nullable ones.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// Reads a number or a number in a string; an empty value is 0 (or null for the nullable converters).
/// </summary>
internal static class IntegerReader
{
    /// <summary>
    /// A string like " -42 " parses, since NumberStyles.Integer allows surrounding spaces and a
    /// sign, while "4.5" fails TryParse and falls to the last arm, which throws; a JSON number with
    /// a fraction makes GetInt64 throw FormatException.
    /// </summary>
    public static long? Read(ref Utf8JsonReader reader) => reader.TokenType switch
    {
        JsonTokenType.Number => reader.GetInt64(),
        JsonTokenType.String when string.IsNullOrWhiteSpace(reader.GetString()) => null,
        JsonTokenType.String when long.TryParse(reader.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) => value,
        JsonTokenType.Null or JsonTokenType.None => null,
        _ => throw new JsonException()
    };
}

public class Int16Converter : JsonConverter<short>
{
    /// <summary>
    /// checked makes an out-of-range value throw OverflowException, e.g. 40000 for a short, instead
    /// of wrapping.
    /// </summary>
    public override short Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        checked((short)(IntegerReader.Read(ref reader) ?? 0));

    public override void Write(Utf8JsonWriter writer, short value, JsonSerializerOptions options) => writer.WriteNumberValue(value);
}

public class NullableInt16Converter : JsonConverter<short?>
{
    public override bool HandleNull => true;

    /// <summary>
    /// Null stays null through the nullable cast; a present value is still range checked.
    /// </summary>
    public override short? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        checked((short?)IntegerReader.Read(ref reader));

    public override void Write(Utf8JsonWriter writer, short? value, JsonSerializerOptions options)
    {
        if (value == null) writer.WriteNullValue();
        else writer.WriteNumberValue(value.Value);
    }
}

public class Int32Converter : JsonConverter<int>
{
    public override int Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        checked((int)(IntegerReader.Read(ref reader) ?? 0));

    public override void Write(Utf8JsonWriter writer, int value, JsonSerializerOptions options) => writer.WriteNumberValue(value);
}

public class NullableInt32Converter : JsonConverter<int?>
{
    public override bool HandleNull => true;

    public override int? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        checked((int?)IntegerReader.Read(ref reader));

    public override void Write(Utf8JsonWriter writer, int? value, JsonSerializerOptions options)
    {
        if (value == null) writer.WriteNullValue();
        else writer.WriteNumberValue(value.Value);
    }
}
