using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Model;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for PrinterLabelField.xaml
/// </summary>
public partial class PrinterLabelField : UserControl
{
    /// <summary>
    /// The control declares no properties. All of its layout comes from the XAML.
    /// </summary>
    public PrinterLabelField() {
        InitializeComponent();
    }
}
