using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for StepTabletField.xaml
/// </summary>
public partial class StepTabletField : UserControl
{
    /// <summary>
    /// The control declares no properties. All of its layout comes from the XAML.
    /// </summary>
    public StepTabletField() {
        InitializeComponent();
    }
}
