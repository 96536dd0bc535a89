/*
 * Holds shared System.Text.Json option sets built on the Web defaults, with fields included,
 * cycles ignored, comments skipped and trailing commas allowed.
 * JsonSerializerOptionsWithConverters is built on first read. It adds the project's primitive
 * converters plus one EnumStringConverter for each exported type in the loaded assemblies that
 * carries EnumStringSerializeAttribute. JsonSerializerOptions has no custom converters.
 * JsonSerializerOptionsPRG uses the same primitive converters, but with SystemObjectConverter in
 * place of DateTimeConverter and no enum converters.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using CyvaTro.Integration.Common.Attributes;
using CyvaTro.Integration.Common.JsonConverter;
using CyvaTro.Integration.Common.PRG;

namespace CyvaTro.Integration.Common.Extensions;

public static class JsonDefaultExtensions
{
    /// <summary>
    /// This caches the lazily built options; once it is set, later reads return this same instance.
    /// </summary>
    private static JsonSerializerOptions? _jsonSerializerOptionsWithConverters;

    public static JsonSerializerOptions JsonSerializerOptionsWithConverters
    {
        get
        {
            // Because the result is cached, only assemblies already loaded at the first read are
            // scanned; enum types in assemblies loaded later get no string converter.
            if (_jsonSerializerOptionsWithConverters is not null)
            {
                return _jsonSerializerOptionsWithConverters;
            }

            var options = new JsonSerializerOptions(JsonSerializerDefaults.Web)
            {
                IncludeFields = true,
                PropertyNameCaseInsensitive = true,
                ReferenceHandler = ReferenceHandler.IgnoreCycles,
                DefaultIgnoreCondition = JsonIgnoreCondition.Never,
                ReadCommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
                Converters =
                {
                    new BoolConverter(),
                    new DateOnlyConverter(),
                    new GuidConverter(),
                    new Int16Converter(),
                    new Int32Converter(),
                    new NullableBoolConverter(),
                    new NullableDateOnlyConverter(),
                    new NullableGuidConverter(),
                    new NullableInt16Converter(),
                    new NullableInt32Converter(),
                    new JsonPatchDocumentConverter(),
                    new DateTimeConverter()
                }
            };

            // Each matching type t gets an EnumStringConverter<t> made through reflection, since t
            // is only known at runtime.
            var enumConverters = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(GetSafeExportedTypes)
                .Where(x => Attribute.IsDefined(x, typeof(EnumStringSerializeAttribute)))
                .Select(t => (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(EnumStringConverter<>).MakeGenericType(t))!)
                .ToArray();

            foreach (var converter in enumConverters)
            {
                options.Converters.Add(converter);
            }

            _jsonSerializerOptionsWithConverters = options;

            return _jsonSerializerOptionsWithConverters;
        }
    }

    /// <summary>
    /// GetExportedTypes returns public types only, so a non-public type marked with the attribute
    /// is not picked up.
    /// </summary>
    private static IEnumerable<Type> GetSafeExportedTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetExportedTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // Some types failed to load; return what we could load, minus any nulls.
            return ex.Types.Where(t => t != null)!;
        }
        catch
        {
            // Fallback for assemblies that can’t be inspected at all (dynamic, missing metadata, etc.)
            return Array.Empty<Type>();
        }
    }

    // https://devblogs.microsoft.com/dotnet/system-text-json-in-dotnet-6/#converter-for-element-and-jsonelement
    public static readonly JsonNodeOptions JsonNodeOptions = new() { PropertyNameCaseInsensitive = true };

    public static readonly JsonSerializerOptions JsonSerializerOptions = new(JsonSerializerDefaults.Web)
    {
        IncludeFields = true, // There are some fields in the Json response. We want to allow and ignore them.
        PropertyNameCaseInsensitive = true,
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never, // Default and can be omitted
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true
    };

    /// <summary>
    /// Converters are set at construction because System.Text.Json options cannot be changed once
    /// they have been used for serialization.
    /// </summary>
    public static readonly JsonSerializerOptions JsonSerializerOptionsPRG = new(JsonSerializerDefaults.Web)
    {
        IncludeFields = true,
        PropertyNameCaseInsensitive = true,
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
        Converters =
        {
            new BoolConverter(),
            new DateOnlyConverter(),
            new GuidConverter(),
            new Int16Converter(),
            new Int32Converter(),
            new NullableBoolConverter(),
            new NullableDateOnlyConverter(),
            new NullableGuidConverter(),
            new NullableInt16Converter(),
            new NullableInt32Converter(),
            new JsonPatchDocumentConverter(),
            new SystemObjectConverter()
        }
    };
}
