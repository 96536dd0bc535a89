using System;

namespace CyvaTro.Extensions;

/// <summary>
/// Forwards to the integration helper, so callers need only the CyvaTro.Extensions namespace.
/// </summary>
public static class EnumExtensions
{
    /// <summary>
    /// The [Display] name of an enum value (see <see cref="CyvaTro.Integration.Common.Extensions.EnumExtensions.ToDisplayName"/>).
    /// </summary>
    public static string ToDisplayName(this Enum enumValue) =>
        CyvaTro.Integration.Common.Extensions.EnumExtensions.ToDisplayName(enumValue);
}
