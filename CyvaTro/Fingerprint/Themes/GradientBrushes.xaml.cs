using System.Windows;

namespace CyvaTro.Fingerprint.Themes;

/// <summary>
/// The gradient brushes of the finger shapes, keyed by <see cref="CyvaTro.Efts.Enums.ColorGradients"/>.
/// </summary>
public partial class GradientBrushes : ResourceDictionary
{
    /// <summary>
    /// InitializeComponent loads the brush entries declared in the paired XAML.
    /// </summary>
    public GradientBrushes()
    {
        InitializeComponent();
    }
}
