using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using CyvaTro.Integration.Common.Extensions;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// An enum marked [EnumStringSerialize], written as its name; read from its name, its [EnumValue] or its number.
/// </summary>
public class EnumStringConverter<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
{
    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.String => reader.GetString()!.ToEnum<TEnum>(),
        JsonTokenType.Number => (TEnum)Enum.ToObject(typeof(TEnum), reader.GetInt64()),
        _ => throw new JsonException()
    };

    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString());
}
