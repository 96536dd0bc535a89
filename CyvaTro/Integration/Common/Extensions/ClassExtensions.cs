/*
 * Looks up attribute metadata on a type's static members by matching each member's value text to a
 * string, trims the string members of an object in place, and tests whether an entity implements
 * ITrackEntity. The lookups read members with a null target and compare their ToString results, so
 * a match must be exact, case included.
 */
#nullable enable
using CyvaTro.Integration.Common.Abstract;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace CyvaTro.Integration.Common.Extensions;

public static class ClassExtensions
{
    /// <summary>
    /// Properties are searched before static fields, and the first kind with a match decides. A
    /// matching property without DisplayAttribute therefore yields null even if a field would also
    /// match, and more than one match within a kind makes SingleOrDefault throw.
    /// </summary>
    public static string? GetDisplayNameByValue(Type type, string value)
    {
        var property =
            type.GetProperties().SingleOrDefault(x => x.GetValue(null).ToString() == value);

        if (property != null)
        {
            var displayAttribute = property.GetCustomAttribute<DisplayAttribute>();
            return displayAttribute?.GetName();
        }

        var field =
            type.GetFields().Where(x => x.IsStatic).SingleOrDefault(x => x.GetValue(null).ToString() == value);

        if (field != null)
        {
            var displayAttribute = field.GetCustomAttribute<DisplayAttribute>();
            return displayAttribute?.GetName();
        }

        return null;
    }

    /// <summary>
    /// Only static fields are searched here, and a match that carries neither attribute still
    /// yields a model that holds just the value.
    /// </summary>
    public static Models.DisplayExtendedModel? GetDisplayExtended(Type type, string value)
    {
        var field = type.GetFields().Where(x => x.IsStatic)
            .SingleOrDefault(x => x.GetValue(null).ToString() == value);

        if (field == null) return null;

        var extendedAttribute = field.GetCustomAttribute<Attributes.DisplayExtendedAttribute>();
        var displayAttribute = field.GetCustomAttribute<DisplayAttribute>();

        return new Models.DisplayExtendedModel
        {
            Name = displayAttribute?.GetName(),
            Description = displayAttribute?.GetDescription(),
            Value = value,
            Category = extendedAttribute?.Category
        };
    }

    public static void TrimStrings<T>(this T input)
    {
        // Members come from the compile-time type T, so members declared only on a subclass are
        // left untouched when this is called through a base-typed variable.
        var properties = typeof(T).GetProperties().Where(x => x.PropertyType == typeof(string) && x.CanWrite);
        foreach (var prop in properties)
        {
            var currentValue = prop.GetValue(input, null) as string;

            if (currentValue == null) continue;

            prop.SetValue(input, currentValue.Trim(), null);
        }

        var fields = typeof(T).GetFields().Where(x => x.FieldType == typeof(string));
        foreach (var prop in fields)
        {
            var currentValue = prop.GetValue(input) as string;

            if (currentValue == null) continue;

            prop.SetValue(input, currentValue.Trim());
        }
    }

    public static bool IsTrackingEnabled<T>(this T entity) where T : class => entity is ITrackEntity;
}
