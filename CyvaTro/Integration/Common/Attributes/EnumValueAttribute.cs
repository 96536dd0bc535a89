/*
 * Field attribute storing a string value, which EnumValueConverterConfiguration reads from enum
 * members.
 */
namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class EnumValueAttribute : Attribute
{
    public EnumValueAttribute(string value) =>
        Value = value;

    public string Value { get; set; }
}
