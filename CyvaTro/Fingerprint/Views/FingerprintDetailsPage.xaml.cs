/*
 * Details page exported as a non-shared UserControl, with its imported view model as DataContext.
 * It names its options page, requests navigation, and tears down its fingerprint control and view
 * model when disposed.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Fingerprint.Views;

/// <summary>
/// Interaction logic for FingerprintDetailsPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Fingerprint Details")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintDetailsPage : BasePage
{
    public FingerprintDetailsPage()
    {
        InitializeComponent();
    }

    [Import]
    public FingerprintDetailsViewModel ViewModel
    {
        get => DataContext as FingerprintDetailsViewModel;
        set => DataContext = value;
    }

    public override string OptionsPage { get; } = "Fingerprint Details";

    public override bool ShowNavigation { get => true; }

    /// <summary>
    /// Releases the fingerprint control first, then the view model, then the base page's own
    /// resources.
    /// </summary>
    public override void Dispose()
    {
        FingerprintControl.Dispose();
        ViewModel.Dispose();
        base.Dispose();
    }
}
