/*
 * Marker attribute for enums that carries no data, only its presence.
 */
namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Enum)]
public class EnumStringSerializeAttribute : Attribute;
