/*
 * Exports the "Simple Signature" page, which works like SignaturePage. It uses the same view model
 * type and the same options panel name, hands providers to DualSignaturesControl after imports and
 * keeps the same dispose order. Unlike SignaturePage, it has no hyperlink handler.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Signature.Views.Pages;

/// <summary>
/// Interaction logic for SimpleSignaturePage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Simple Signature")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class SimpleSignaturePage : BasePage, IPartImportsSatisfiedNotification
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

    public SimpleSignaturePage()
    {
        InitializeComponent();
    }

    #region IPartImportsSatisfiedNotification Methods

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

    /// <summary>
    /// Releases the signature child control before the base page's own cleanup runs.
    /// </summary>
    public override void Dispose()
    {
        DualSignaturesControl.Dispose();
        base.Dispose();
    }
    #endregion
}
