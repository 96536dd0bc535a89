using System.Windows.Controls;

namespace CyvaTro.Fingerprint.Views.UserControls;

/// <summary>
/// Interaction logic for ScannerWarning.xaml
/// </summary>
public partial class ScannerWarning
{
    /// <summary>
    /// Initialize the ScannerWarning instance.
    /// </summary>
    public ScannerWarning()
    {
        // No view model is set here, so bindings use the DataContext inherited from the parent.
        this.InitializeComponent();
    }

}
