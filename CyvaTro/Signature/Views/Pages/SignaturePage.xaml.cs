/*
 * Exports the "Signature" page, whose imported SignatureViewModel becomes DataContext. Once
 * imports are set, the page has DualSignaturesControl push its capture providers into that view
 * model. Disposing the page disposes that control before the base page, and hyperlinks open in the
 * system's default handler.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Signature.Views.Pages;

/// <summary>
/// Interaction logic for SignaturePage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Signature")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class SignaturePage : BasePage, IPartImportsSatisfiedNotification
{
    [Import]
    public SignatureViewModel ViewModel
    {
        get { return DataContext as SignatureViewModel; }
        set { DataContext = value; }
    }

    public override string OptionsPage
    {
        get { return "Signature"; }
    }

    public SignaturePage()
    {
        InitializeComponent();
    }

    #region IPartImportsSatisfiedNotification Methods

    /// <summary>
    /// Runs after MEF has set ViewModel, so the view model exists before the child control writes
    /// providers into it.
    /// </summary>
    public new void OnImportsSatisfied()
    {
        DualSignaturesControl.AssignSignatureProviders();
    }

    public override bool ShowNavigation
    {
        get { return true; }
    }

    #endregion

    #region IDisposable Members

    public override void Dispose()
    {
        DualSignaturesControl.Dispose();
        base.Dispose();
    }
    #endregion

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        if (e.Uri == null)
            return;

        // UseShellExecute lets the OS choose the handler for the URI, and marking the event
        // handled stops WPF from also processing the navigation.
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        e.Handled = true;
    }
}
