/*
 * Reads attribute metadata from enum members by looking up the member named by the value's
 * ToString, and converts strings back to enums either by name or by EnumValueAttribute. Combined
 * flag values print as comma-joined names, which match no member. A null enum input gives an empty
 * string, except in ToEnumValue, which gives null.
 */
#nullable enable
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using CyvaTro.Integration.Common.Attributes;

namespace CyvaTro.Integration.Common.Extensions;

public static class EnumExtensions
{
    /// <summary>
    ///     Gets the display name
    /// </summary>
    /// <returns>The display name</returns>
    public static string? ToDisplayName(this Enum enumValue) => enumValue == null
        ? string.Empty
        : enumValue.GetType()
            .GetMember(enumValue.ToString())
            .FirstOrDefault()?
            .GetCustomAttribute<DisplayAttribute>()?
            .GetName();

    /// <summary>
    ///     Gets the enum value
    /// </summary>
    /// <returns>The enum value</returns>
    public static string? ToEnumValue(this Enum enumValue) => enumValue?.GetType()
        .GetMember(enumValue.ToString())
        .SingleOrDefault()!
        .GetCustomAttribute<EnumValueAttribute>()!.Value;

    /// <summary>
    ///     Gets the enum value
    /// </summary>
    /// <returns>The enum value</returns>
    public static EnumType ToEnum<EnumType>(this string enumValue)
    {
        var type = typeof(EnumType);

        // The type check runs before the null check, so a non-enum type throws even when the
        // string is null.
        if (!type.IsEnum)
        {
            throw new ArgumentOutOfRangeException(enumValue, "This method is only for Enums");
        }

        // Null maps to the enum's zero value, whether or not a member defines it.
        if (enumValue is null)
        {
            return default!;
        }

        // Name matching ignores case, and Enum.TryParse also accepts numeric text, so "2" converts
        // even when no member has the value 2.
        if (Enum.TryParse(type, enumValue, true, out var result))
        {
            return (EnumType)result;
        }

        // The fallback compares EnumValueAttribute values exactly, case included, and two members
        // sharing one value make SingleOrDefault throw.
        var field = type
            .GetFields(BindingFlags.Static | BindingFlags.Public)
            .SingleOrDefault(x => x.GetCustomAttribute<EnumValueAttribute>()?.Value == enumValue);

        var value = field?.GetValue(null);

        if (value is null)
        {
            throw new ArgumentOutOfRangeException(enumValue, enumValue + " could not be translated to type " + typeof(EnumType).Name);
        }

        return (EnumType)value;
    }

    /// <summary>
    ///     Gets the image filename for the enum
    /// </summary>
    /// <returns>The image name</returns>
    public static string ToImageName(this Enum enumValue) => enumValue == null
        ? string.Empty
        : enumValue.GetType()
              .GetMember(enumValue.ToString())
              .FirstOrDefault()?
              .GetCustomAttribute<ImageNameAttribute>()?.Name +
          ".png";

    /// <summary>
    ///     Gets the enum value
    /// </summary>
    /// <returns>The enum value</returns>
    public static string ToCode(this Enum enumValue) => enumValue == null ? string.Empty : enumValue.ToString("G");

    /// <summary>
    /// Returns the CssClass
    /// </summary>
    /// <param name="enumValue"></param>
    /// <returns></returns>
    public static string? ToCssClass(this Enum enumValue) => enumValue == null
        ? string.Empty
        : enumValue.GetType()
            .GetMember(enumValue.ToString())
            .FirstOrDefault()?
            .GetCustomAttribute<CssClassAttribute>()?.CssClass;

    /// <summary>
    /// Unlike ToEnum, this parse is case-sensitive and has no attribute fallback. When parsing
    /// fails, result is null and false is returned.
    /// </summary>
    public static bool TryParse<T>(this string? value, out T? result) where T : struct, IConvertible
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentOutOfRangeException(value, "This method is only for Enums");
        }

        if (Enum.TryParse(value, out T val))
        {
            result = val;
            return true;
        }

        result = default;
        return false;
    }
}
