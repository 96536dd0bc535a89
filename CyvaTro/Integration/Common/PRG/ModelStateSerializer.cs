/*
 * Turns a ModelStateDictionary into a JSON array of key, attempted value, raw value and error
 * messages, and rebuilds a dictionary from such an array; SerializeModelStateFilter merges the
 * rebuilt one into a page after a redirect.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace CyvaTro.Integration.Common.PRG;

/// <summary>
/// Keeps a page's model state (values and errors) as JSON across a post-redirect-get.
/// </summary>
public static class ModelStateSerializer
{
    private sealed class Entry
    {
        public string Key { get; set; } = string.Empty;
        public string? AttemptedValue { get; set; }
        public string? RawValue { get; set; }
        public string[] Errors { get; set; } = [];
    }

    /// <summary>
    /// Array raw values are joined with commas, so ["a","b"] comes back as the single string "a,b";
    /// errors built from exceptions keep only their message text, which may be empty.
    /// </summary>
    public static string Serialize(ModelStateDictionary modelState) =>
        JsonSerializer.Serialize(modelState.Select(x => new Entry
        {
            Key = x.Key,
            AttemptedValue = x.Value?.AttemptedValue,
            RawValue = x.Value?.RawValue is string[] values ? string.Join(",", values) : x.Value?.RawValue?.ToString(),
            Errors = x.Value?.Errors.Select(e => e.ErrorMessage).ToArray() ?? []
        }));

    public static ModelStateDictionary Deserialize(string json)
    {
        var modelState = new ModelStateDictionary();
        // A JSON null yields an empty dictionary.
        foreach (var entry in JsonSerializer.Deserialize<Entry[]>(json) ?? [])
        {
            modelState.SetModelValue(entry.Key, entry.RawValue, entry.AttemptedValue);
            foreach (var error in entry.Errors)
                modelState.AddModelError(entry.Key, error);
        }
        return modelState;
    }
}
