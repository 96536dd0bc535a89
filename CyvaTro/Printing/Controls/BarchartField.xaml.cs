using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;

/// <summary>
/// Interaction logic for BarChartField.xaml
/// </summary>
public partial class BarChartField : UserControl
{
    /// <summary>
    /// The control declares no properties. All of its layout comes from the XAML.
    /// </summary>
    public BarChartField() {
        InitializeComponent();
    }
}
