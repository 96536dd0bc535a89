using System.ComponentModel.Composition.Hosting;

namespace CyvaTro.UI;

/// <summary>
/// Holds the application's composition container, set once at start-up.
/// </summary>
public static class MEF
{
    /// <summary>
    /// It is null until start-up assigns it.
    /// </summary>
    public static CompositionContainer Container { get; set; }
}
