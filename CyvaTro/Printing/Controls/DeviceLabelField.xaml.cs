using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for DeviceLabelField.xaml
/// </summary>
public partial class DeviceLabelField : UserControl
{
    /// <summary>
    /// The control declares no properties. All of its layout comes from the XAML.
    /// </summary>
    public DeviceLabelField() {
        InitializeComponent();
    }
}
