using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for PhotoGraphField.xaml
/// </summary>
public partial class PhotographField : UserControl
{
    /// <summary>
    /// The control declares no properties. All of its layout comes from the XAML.
    /// </summary>
    public PhotographField() {
        InitializeComponent();
    }
}
