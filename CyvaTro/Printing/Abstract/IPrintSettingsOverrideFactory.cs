/*
 * Returns the settings override for an optional TOT key, which is null by default.
 */
namespace CyvaTro.Printing.Abstract;
public interface IPrintSettingsOverrideFactory
{
    IPrintSettingsOverride Create(string? tot = null);
}
