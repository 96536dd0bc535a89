namespace CyvaTro.Contracts.Enums.Printing;

/// <summary>
/// Specifies how a <see cref="CyvaTro.Printer.Model.PrintElement"/> is horizontally aligned.
/// </summary>
/// <remarks>
/// Modeled after WPF's <see href="https://learn.microsoft.com/en-us/dotnet/api/system.windows.horizontalalignment?view=netframework-4.8.1">HorizontalAlignment</see>
/// </remarks>
/// <list type="definition">
/// <item>
///     <term><see cref="Left"/></term>
///     <description>Aligns the <see cref="CyvaTro.Printer.Model.PrintElement"/> to the left of the layout definition.</description>
/// </item>
/// <item>
///     <term><see cref="Center"/></term>
///     <description>Centers the <see cref="CyvaTro.Printer.Model.PrintElement"/> horizontally within the layout definition.</description>
/// </item>
/// <item>
///     <term><see cref="Right"/></term>
///     <description>Aligns the <see cref="CyvaTro.Printer.Model.PrintElement"/> to the right of the layout definition.</description>
/// </item>
/// <item>
///     <term><see cref="Stretch"/></term>
///     <description>Stretches the <see cref="CyvaTro.Printer.Model.PrintElement"/> to fill the entire horizontal space.</description>
/// </item>
/// </list>
public enum HorizontalAlignment
{
    /// <summary>
    /// Left is 0, so an unset alignment anchors to the left.
    /// </summary>
    Left, // Leaves the PrintElement stuck to the left of layout definition
    Center, // Centers the PrintElement within the layout definition
    Right, // Leaves the PrintElement stuck to the right of layout definition
    Stretch // PrintElement fills whole area of layout defintion, scaling automatically
}
