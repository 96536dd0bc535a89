using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// Reads a date and time in any invariant form (an empty value is <see cref="DateTime.MinValue"/>); written round-trip ("O").
/// </summary>
public class DateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Only strings are accepted, so a JSON null throws; blank strings give DateTime.MinValue.
        // With RoundtripKind, a trailing "Z" reads as UTC.
        string? text = reader.TokenType == JsonTokenType.String ? reader.GetString() : throw new JsonException();

        if (string.IsNullOrWhiteSpace(text))
            return default;

        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime result))
            return result;

        throw new JsonException();
    }

    /// <summary>
    /// "O" writes every tick and the Kind marker.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value.ToString("O", CultureInfo.InvariantCulture));
}
