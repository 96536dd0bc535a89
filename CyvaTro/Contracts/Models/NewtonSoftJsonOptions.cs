/*
 * Builds one shared set of System.Text.Json options and offers ApplyTo to copy them onto an
 * options object the caller already holds, such as one created by a framework. Two private
 * converters sit in the shared Converters list: a factory that gives each enum type a generic
 * converter which reads names or numbers and writes numbers, and a DateTime converter that parses
 * strings leniently and writes round-trip ISO text. ApplyTo copies the settings one by one and
 * replaces the target's converters with the same instances, so both option objects then share
 * them.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Contracts.Models
{
    /// <summary>
    /// Provides a JsonSerializerOptions instance that matches the serialization behavior
    /// and default settings used by Newtonsoft.Json's JsonConvert.DefaultSettings.
    /// </summary>
    public static class NewtonSoftJsonOptions
    {
        /// <summary>
        /// A JsonSerializerOptions instance configured to replicate Newtonsoft.Json's default settings.
        /// </summary>
        public static readonly JsonSerializerOptions NewtonSoftBasedJsonOptions = new JsonSerializerOptions
        {
            // Case-insensitive property matching (Newtonsoft's default behavior)
            PropertyNameCaseInsensitive = true,

            // Match default Newtonsoft property naming.
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,

            // Include fields during serialization/deserialization (Newtonsoft includes fields by default)
            IncludeFields = true,

            // Always write properties, including those with default values (like Newtonsoft's DefaultValueHandling.Include)
            DefaultIgnoreCondition = JsonIgnoreCondition.Never,

            // Handle reference cycles by ignoring them (avoids exceptions during serialization in cyclical structures)
            ReferenceHandler = ReferenceHandler.IgnoreCycles,

            // Allows numeric values to be read from strings
            NumberHandling = JsonNumberHandling.AllowReadingFromString,

            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,

            Converters =
            {
                // Read enums from either strings or numbers; write as numbers
                new StringEnumReadNumberWriteConverterFactory(),

                // This handles parsing ISO formatted dates with an offset
                new FlexibleDateTimeConverter()
            }
        };

        /// <summary>
        /// The target must not yet have been used, since System.Text.Json throws
        /// InvalidOperationException when options change after first use; only the settings listed
        /// below are copied, and any others on the target stay as they were.
        /// </summary>
        public static void ApplyTo(JsonSerializerOptions options)
        {
            options.PropertyNameCaseInsensitive = NewtonSoftBasedJsonOptions.PropertyNameCaseInsensitive;
            options.PropertyNamingPolicy = NewtonSoftBasedJsonOptions.PropertyNamingPolicy;
            options.DefaultIgnoreCondition = NewtonSoftBasedJsonOptions.DefaultIgnoreCondition;
            options.IncludeFields = NewtonSoftBasedJsonOptions.IncludeFields;
            options.ReferenceHandler = NewtonSoftBasedJsonOptions.ReferenceHandler;
            options.NumberHandling = NewtonSoftBasedJsonOptions.NumberHandling;
            options.ReadCommentHandling = NewtonSoftBasedJsonOptions.ReadCommentHandling;
            options.AllowTrailingCommas = NewtonSoftBasedJsonOptions.AllowTrailingCommas;
            // Clearing first drops converters the target already had, so afterwards it holds
            // exactly the two shared converters in the same order; order matters because the
            // serializer uses the first converter whose CanConvert returns true.
            options.Converters.Clear();
            foreach (var converter in NewtonSoftBasedJsonOptions.Converters)
            {
                options.Converters.Add(converter);
            }
        }

        /// <summary>
        /// For any enum type, builds a closed StringEnumReadNumberWriteConverter by reflection.
        /// </summary>
        private sealed class StringEnumReadNumberWriteConverterFactory : JsonConverterFactory
        {
            public override bool CanConvert(Type typeToConvert) => typeToConvert.IsEnum;

            /// <summary>
            /// MakeGenericType closes the generic converter over the requested enum, so a DayOfWeek
            /// property gets StringEnumReadNumberWriteConverter&lt;DayOfWeek&gt;.
            /// </summary>
            public override JsonConverter? CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
                (JsonConverter?)Activator.CreateInstance(typeof(StringEnumReadNumberWriteConverter<>).MakeGenericType(typeToConvert));
        }

        /// <summary>
        /// Accepts either a JSON string holding an enum name or a JSON number, and always writes
        /// the numeric value.
        /// </summary>
        private sealed class StringEnumReadNumberWriteConverter<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
        {
            /// <summary>
            /// Any other token, such as true, false or null, throws a JsonException naming the enum
            /// type.
            /// </summary>
            public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                reader.TokenType switch
                {
                    JsonTokenType.String => ReadFromString(reader),
                    JsonTokenType.Number => ReadFromNumber(reader),
                    _ => throw new JsonException($"The JSON value could not be converted to {typeof(TEnum).FullName}.")
                };

            /// <summary>
            /// Convert.ToUInt64 on the enum yields its underlying number, so a member with value 3
            /// is written as 3 rather than as its name.
            /// </summary>
            public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options) =>
                writer.WriteNumberValue(Convert.ToUInt64(value));

            private static TEnum ReadFromString(Utf8JsonReader reader)
            {
                var raw = reader.GetString();
                // Empty or whitespace-only strings are rejected before parsing is tried.
                if (string.IsNullOrWhiteSpace(raw))
                {
                    throw new JsonException($"The JSON value could not be converted to {typeof(TEnum).FullName}.");
                }

                // Enum.TryParse matches names ignoring case and also accepts numeric text and
                // comma-separated names, so "red", "Red" and "1" all succeed for a member Red = 1;
                // numeric text that matches no member still parses to that number.
                if (Enum.TryParse<TEnum>(raw, ignoreCase: true, out var parsed))
                {
                    return parsed;
                }

                throw new JsonException($"The JSON value \"{raw}\" could not be converted to {typeof(TEnum).FullName}.");
            }

            private static TEnum ReadFromNumber(Utf8JsonReader reader)
            {
                // GetUInt64 throws for negative or fractional numbers such as -1 or 1.5;
                // Enum.ToObject accepts values no member defines, so 42 becomes (TEnum)42.
                return (TEnum)Enum.ToObject(typeof(TEnum), reader.GetUInt64());
            }
        }

        /// <summary>
        /// Applies to DateTime only; a DateTimeOffset value is not handled by it.
        /// </summary>
        private sealed class FlexibleDateTimeConverter : JsonConverter<DateTime>
        {
            public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // GetString throws InvalidOperationException for a number token and returns null
                // for a null token, which then fails TryParse and reaches the JsonException below.
                var raw = reader.GetString();
                // InvariantCulture keeps parsing independent of the machine's locale;
                // RoundtripKind keeps the kind the text implies, so text ending in Z yields Utc,
                // text with no zone yields Unspecified, and text with an offset is converted to
                // local time; the whitespace flags tolerate padding around and inside the text.
                if (!DateTime.TryParse(
                        raw,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.RoundtripKind,
                        out var parsed))
                {
                    throw new JsonException($"Unable to parse '{raw}' as a DateTime. Expected ISO 8601, RFC 1123, or another standard date format.");
                }
                return parsed;
            }

            /// <summary>
            /// The "o" format writes round-trip ISO 8601 text with seven fractional digits, adding
            /// Z for Utc and the offset for Local values, so Read parses it back with the same
            /// kind.
            /// </summary>
            public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) =>
                writer.WriteStringValue(value.ToString("o"));
        }
    }
}
