using System.Reflection;

namespace CyvaTro.Integration.Common.Extensions;

public static class ReflectionExtensions
{
    /// <summary>
    /// Looks for a public property by exact, case-sensitive name; a null object or a blank name
    /// returns false.
    /// </summary>
    public static bool HasProperty(this object obj, string propertyName)
    {
        if (obj == null || string.IsNullOrWhiteSpace(propertyName))
            return false;

        return obj.GetType().GetProperty(propertyName) != null;
    }
}
