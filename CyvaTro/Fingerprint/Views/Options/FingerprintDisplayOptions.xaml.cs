using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.ViewModel.Options;

namespace CyvaTro.Fingerprint.Views.Options;

/// <summary>
/// Interaction logic for FingerprintDisplayOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Fingerprint Display")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintDisplayOptions
{
    #region Constructors

    /// <summary>
    /// Initialize an instance of the <see cref="FingerprintDisplayOptions"/> class.
    /// </summary>
    public FingerprintDisplayOptions()
    {
        this.InitializeComponent();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the View Model for the view.
    /// </summary>
    [Import]
    public IFingerprintDisplayOptionsViewModel? ViewModel
    {
        /// <summary>
        /// Gets the DataContext of the view and returns it as an instance of <see cref="IFingerprintDisplayOptionsViewModel"/>
        /// </summary>
        get => this.DataContext as IFingerprintDisplayOptionsViewModel;
        // The imported view model becomes the DataContext for the XAML bindings. The getter yields
        // null for a DataContext of any other type.
        set => this.DataContext = value;
    }
    #endregion

    /// <summary>
    /// Disables whichever button raised the click. Nothing in this class re-enables it, and
    /// NonShared gives each import its own view.
    /// </summary>
    private void DisableButton_OnClick(object sender, RoutedEventArgs e)
    {
        if ( sender is Button button )
        {
            button.IsEnabled = false;
        }
    }
}
