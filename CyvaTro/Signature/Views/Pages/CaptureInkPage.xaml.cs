/*
 * Exports the "Signature Capture Ink" page, which hides navigation. MEF first stores the imported
 * CaptureInkViewModel as DataContext and then calls OnImportsSatisfied, which hands the page's
 * InkCanvas element to that view model.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Signature.Views.Pages;

/// <summary>
/// Interaction logic for CaptureInkPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Signature Capture Ink")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class CaptureInkPage : BasePage, IPartImportsSatisfiedNotification
{
    [Import]
    public CaptureInkViewModel ViewModel
    {
        get { return DataContext as CaptureInkViewModel; }
        set { DataContext = value; }
    }

    public override string OptionsPage
    {
        get { return "Signature Capture Ink"; }
    }

    public CaptureInkPage()
    {
        InitializeComponent();
    }

    #region IPartImportsSatisfiedNotification Methods

    /// <summary>
    /// The class lists the interface itself, so the interface call from MEF maps to this method
    /// even though new hides any base member of the same name.
    /// </summary>
    public new void OnImportsSatisfied()
    {
        ViewModel.InkCanvas = InkCanvas;
    }
    
    public override bool ShowNavigation
    {
        get { return false; }
    }
    #endregion
}
