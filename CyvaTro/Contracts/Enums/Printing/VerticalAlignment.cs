namespace CyvaTro.Contracts.Enums.Printing;

/// <summary>
/// Specifies how a <see cref="CyvaTro.Printer.Model.PrintElement"/> is vertically aligned.
/// </summary>
/// <remarks>
/// Modeled after WPF's <see href="https://learn.microsoft.com/en-us/dotnet/api/system.windows.verticalalignment?view=netframework-4.8.1">VerticalAlignment</see>
/// </remarks>
/// <list type="definition">
/// <item>
///     <term>Top</term>
///     <description>Aligns the <see cref="CyvaTro.Printer.Model.PrintElement"/> with the top of the layout definition.</description>
/// </item>
/// <item>
///     <term>Center</term>
///     <description>Centers the <see cref="CyvaTro.Printer.Model.PrintElement"/> vertically within the layout definition.</description>
/// </item>
/// <item>
///     <term>Bottom</term>
///     <description>Aligns the <see cref="CyvaTro.Printer.Model.PrintElement"/> with the bottom of the layout definition.</description>
/// </item>
/// <item>
///     <term>Stretch</term>
///     <description>Stretches the <see cref="CyvaTro.Printer.Model.PrintElement"/> to fill the entire vertical space.</description>
/// </item>
/// </list>
public enum VerticalAlignment
{
    /// <summary>
    /// Top is 0, so an unset vertical alignment anchors to the top.
    /// </summary>
    Top,
    Center,
    Bottom,
    /// <summary>
    /// Stretch is 3 in both alignment enums; keep this order matched with HorizontalAlignment.
    /// </summary>
    Stretch
}
