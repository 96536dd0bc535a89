/*
 * Rewrites the DateTimeKind of an object's DateTime and DateTime? properties that carry this
 * attribute, and leaves the clock value itself unchanged.
 */
using System.Reflection;

namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class DateTimeKindAttribute : Attribute
{
    public DateTimeKindAttribute(DateTimeKind kind) =>
        Kind = kind;

    public DateTimeKind Kind { get; }

    public static void Apply(object entity)
    {
        if (entity == null)
            return;

        PropertyInfo[] properties = entity.GetType().GetProperties()
            .Where(x => x.PropertyType == typeof(DateTime) || x.PropertyType == typeof(DateTime?)).ToArray();

        foreach (PropertyInfo property in properties)
        {
            DateTimeKindAttribute attribute = property.GetCustomAttribute<DateTimeKindAttribute>();

            if (attribute == null)
                continue;

            // A plain DateTime is widened to DateTime? so both property types share one path, and
            // only a null nullable value is skipped.
            DateTime? currentValue = property.PropertyType == typeof(DateTime?)
                ? (DateTime?)property.GetValue(entity)
                : (DateTime)property.GetValue(entity);

            if (currentValue.HasValue)
                property.SetValue(entity, DateTime.SpecifyKind(currentValue.Value, attribute.Kind));
        }
    }
}
