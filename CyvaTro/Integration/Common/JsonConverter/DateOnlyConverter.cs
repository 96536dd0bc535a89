/*
 * Reads and writes dates without a time: a shared reader gives a date or null, the plain converter
 * turns null into default(DateOnly), and both converters write the invariant Format.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// Reads a date ("yyyy-MM-dd", or a date and time whose date is kept); written as "yyyy-MM-dd".
/// </summary>
public class DateOnlyConverter : JsonConverter<DateOnly>
{
    internal const string Format = "yyyy-MM-dd";

    internal static DateOnly? ReadNullable(ref Utf8JsonReader reader)
    {
        if (reader.TokenType == JsonTokenType.Null || reader.TokenType == JsonTokenType.None)
            return null;

        // Only strings are taken; a JSON number or boolean throws.
        string? text = reader.TokenType == JsonTokenType.String ? reader.GetString() : throw new JsonException();

        if (string.IsNullOrWhiteSpace(text))
            return null;

        // Date-only text is tried first; text with a time part fails here and is parsed as a
        // DateTime whose date is kept and time dropped.
        if (DateOnly.TryParse(text, CultureInfo.InvariantCulture, out DateOnly date))
            return date;

        // RoundtripKind keeps a trailing Z as UTC, so such a value is not shifted to local time
        // before its date is taken.
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime dateTime))
            return DateOnly.FromDateTime(dateTime);

        throw new JsonException();
    }

    /// <summary>
    /// A JSON null or blank string becomes default(DateOnly), the earliest value.
    /// </summary>
    public override DateOnly Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        ReadNullable(ref reader) ?? default;

    public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value.ToString(Format, CultureInfo.InvariantCulture));
}

public class NullableDateOnlyConverter : JsonConverter<DateOnly?>
{
    public override bool HandleNull => true;

    public override DateOnly? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        DateOnlyConverter.ReadNullable(ref reader);

    public override void Write(Utf8JsonWriter writer, DateOnly? value, JsonSerializerOptions options)
    {
        if (value == null)
            writer.WriteNullValue();
        else
            writer.WriteStringValue(value.Value.ToString(DateOnlyConverter.Format, CultureInfo.InvariantCulture));
    }
}
