using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using CyvaTro.Integration.Common.Extensions;

namespace CyvaTro.Integration.Common.Converters;

/// <summary>
/// Stores an enum as the text of its [EnumValue] attribute.
/// </summary>
public class EnumValueConverter<TEnum>() : ValueConverter<TEnum, string>(x => x.ToEnumValue()!, x => x.ToEnum<TEnum>())
    where TEnum : struct, Enum;
