/*
 * Lets System.Text.Json carry a Newtonsoft-based JsonPatchDocument: each value is cut out as raw
 * JSON text and handed to Newtonsoft.Json, which does the actual reading and writing.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.JsonPatch;

namespace CyvaTro.Integration.Common.JsonConverter;

/// <summary>
/// A <see cref="JsonPatchDocument"/> (a Newtonsoft.Json type) read and written as its list of operations.
/// </summary>
public class JsonPatchDocumentConverter : JsonConverter<JsonPatchDocument>
{
    public override JsonPatchDocument? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using JsonDocument document = JsonDocument.ParseValue(ref reader);
        // ParseValue has already moved the reader past the whole value, as Read must.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<JsonPatchDocument>(document.RootElement.GetRawText());
    }

    /// <summary>
    /// Newtonsoft's text is inserted verbatim, so these options do not apply to it.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, JsonPatchDocument value, JsonSerializerOptions options) =>
        writer.WriteRawValue(Newtonsoft.Json.JsonConvert.SerializeObject(value));
}
