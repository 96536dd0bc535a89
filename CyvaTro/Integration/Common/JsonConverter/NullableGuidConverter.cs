/*
 * System.Text.Json converter for Guid? that reads JSON null as null and Guid strings as values,
 * and writes null or the Guid string back.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

public class NullableGuidConverter : JsonConverter<Guid?>
{
    public override Guid? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null || reader.TokenType == JsonTokenType.None)
            return null;

        if (reader.TokenType == JsonTokenType.String && Guid.TryParse(reader.GetString(), out Guid result))
            return result;

        // Any other token, such as a number or a string that is not a Guid, throws JsonException.
        throw new JsonException();
    }

    public override void Write(Utf8JsonWriter writer, Guid? value, JsonSerializerOptions options)
    {
        if (value == null)
        {
            writer.WriteNullValue();
        }
        else
        {
            writer.WriteStringValue(value.Value);
        }
    }
}
