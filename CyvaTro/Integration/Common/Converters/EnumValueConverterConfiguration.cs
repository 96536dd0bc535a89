/*
 * Scans every entity property in the EF Core model and, for enum types whose members all carry
 * EnumValueAttribute, installs an EnumValueConverter<T> and sets the column's maximum length to
 * the longest attribute value. Properties already using that converter are left alone. Because it
 * only sees the entity types present in the model when it runs, it must be called after the
 * entities are added.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using CyvaTro.Integration.Common.Attributes;
using CyvaTro.Integration.Common.Exceptions;

namespace CyvaTro.Integration.Common.Converters;

public static class EnumValueConverterConfiguration
{
    public static void Configure(ModelBuilder modelBuilder)
    {
        foreach (IMutableEntityType entity in modelBuilder.Model.GetEntityTypes())
        {
            foreach (IMutableProperty property in entity.GetProperties())
            {
                // Nullable enums are unwrapped, so a Status? property is handled like Status.
                Type type = Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType;

                if (type.IsEnum && !IsEnumValueConverter(property.GetValueConverter()))
                {
                    FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);

                    // A single unmarked member skips the whole enum.
                    if (Array.Exists(fields, field => !Attribute.IsDefined(field, typeof(EnumValueAttribute))))
                        continue;

                    ValueConverter converter = (ValueConverter)Activator.CreateInstance(typeof(EnumValueConverter<>).MakeGenericType(type));

                    property.SetValueConverter(converter);

                    string[] values = [.. fields.Select(x => x.GetCustomAttribute<EnumValueAttribute>().Value)];

                    if (values.Distinct().Count() != values.Length)
                        throw new ProgrammerException(property.Name +
                                                      " EnumValue attributes must be distinct values");

                    // Attribute values "A" and "BCD" give a maximum length of 3.
                    int maxLength = values.Max(x => x.Length);

                    property.SetMaxLength(maxLength);
                }
            }
        }
    }

    private static bool IsEnumValueConverter(ValueConverter currentValueConverter)
    {
        if (currentValueConverter == null)
            return false;

        Type currentType = currentValueConverter.GetType();

        return currentType.IsGenericType &&
               currentType.GetGenericTypeDefinition() == typeof(EnumValueConverter<>);
    }
}
