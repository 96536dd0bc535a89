/*
 * Reads and writes SearchBuilder JSON with "logic" and "criteria" properties. Criteria may arrive
 * as an array or as a single object but are always written as an array. Each criterion goes
 * through JsonSerializer with the same options, so any converter set up for Criterion also
 * applies.
 */
using CyvaTro.Integration.Common.Models.Pagination;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyvaTro.Integration.Common.JsonConverter;

public class SearchBuilderConverter : JsonConverter<SearchBuilder>
{
    public override SearchBuilder Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var searchBuilder = new SearchBuilder();

        // Loading the whole value moves the reader past it, as a converter must, and lets
        // properties be found by name in any order; names match case-sensitively.
        using var doc = JsonDocument.ParseValue(ref reader);
        var root = doc.RootElement;

        if (root.TryGetProperty("logic", out var logicElement))
            searchBuilder.Logic = logicElement.GetString();

        // Without "criteria", Criteria keeps SearchBuilder's default value.
        if (!root.TryGetProperty("criteria", out var criteriaElement))
            return searchBuilder;

        if (criteriaElement.ValueKind == JsonValueKind.Array)
        {
            var list = new List<Criterion>();

            foreach (var item in criteriaElement.EnumerateArray())
            {
                var criterion = JsonSerializer.Deserialize<Criterion>(item.GetRawText(), options);
                list.Add(criterion);
            }

            searchBuilder.Criteria = list.ToArray();
        }
        else
        {
            // A single object, as in {"criteria": {...}}, becomes a one-element array, so callers
            // handle both shapes alike.
            var singleCriterion = JsonSerializer.Deserialize<Criterion>(criteriaElement.GetRawText(), options);
            searchBuilder.Criteria = new[] { singleCriterion };
        }

        return searchBuilder;
    }

    public override void Write(Utf8JsonWriter writer, SearchBuilder value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        writer.WriteString("logic", value.Logic);
        writer.WritePropertyName("criteria");
        writer.WriteStartArray();
        // Writing requires Criteria to be non-null.
        foreach (var criterion in value.Criteria)
        {
            JsonSerializer.Serialize(writer, criterion, options);
        }
        writer.WriteEndArray();

        writer.WriteEndObject();
    }
}
