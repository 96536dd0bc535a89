/*
 * Placement choices for PrintingOptions.DrawSettingsPlacement, which is nullable when unset.
 */
namespace CyvaTro.Printing.Enums;
public enum DrawSettingsPlacement
{
    BelowImage,
    FbiLeaveBlank
}
