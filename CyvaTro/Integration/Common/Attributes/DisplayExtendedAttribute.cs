/*
 * Field attribute holding an optional category string, which is null when the constructor gets no
 * argument.
 */
namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class DisplayExtendedAttribute : Attribute
{
    public DisplayExtendedAttribute(string category = null) =>
        Category = category;

    public string Category { get; set; }
}
