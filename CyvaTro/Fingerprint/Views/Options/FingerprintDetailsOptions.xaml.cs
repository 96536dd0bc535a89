using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Fingerprint.ViewModel.Options;

namespace CyvaTro.Fingerprint.Views.Options;

/// <summary>
/// Interaction logic for FingerprintDetailsOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Fingerprint Details")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintDetailsOptions
{
    #region Constructors

    /// <summary>
    /// Initialize an instance of the <see cref="FingerprintDetailsOptions"/> class.
    /// </summary>
    public FingerprintDetailsOptions()
    {
        // Builds the visual tree from the XAML. MEF satisfies the property import only after
        // construction, so no view model is bound while this runs.
        this.InitializeComponent();
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// Gets the View Model for the view.
    /// </summary>
    [Import]
    public FingerprintDetailsOptionsViewModel? ViewModel
    {
        /// <summary>
        /// Gets the DataContext of the view and returns it as an instance of <see cref="FingerprintDetailsOptionsViewModel"/>
        /// </summary>
        get => this.DataContext as FingerprintDetailsOptionsViewModel;
        // MEF's [Import] lands here, so the imported view model becomes the DataContext that XAML
        // bindings resolve against. The getter returns null if the DataContext is anything else.
        set => this.DataContext = value;
    }
    #endregion
}
