/*
 * Attribute for fields that stores one CSS class name in a settable property.
 */
namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Field)]
public class CssClassAttribute : Attribute
{
    public CssClassAttribute(string cssClass) =>
        CssClass = cssClass;

    public string CssClass { get; set; }
}
