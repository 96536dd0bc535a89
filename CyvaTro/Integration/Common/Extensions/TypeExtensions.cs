/*
 * Tells whether a type can hold null: reference types and Nullable<T> can, so string and int? give
 * true while int gives false.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class TypeExtensions
{
    public static bool CanBeNull(this Type type)
    {
        if (type.IsValueType == false)
            return true; // ref-type

        if (Nullable.GetUnderlyingType(type) != null)
            return true; // Nullable<T>

        return false; // value-type
    }
}
