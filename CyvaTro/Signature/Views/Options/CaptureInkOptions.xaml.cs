/*
 * Exports a new options panel per import under the name "Signature Capture Ink", which is the name
 * CaptureInkPage.OptionsPage returns, and binds it to an imported CaptureInkOptionsViewModel.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI;

namespace CyvaTro.Signature.Views.Options;

/// <summary>
/// Interaction logic for CaptureInkOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Signature Capture Ink")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class CaptureInkOptions : UserControl
{
    /// <summary>
    /// MEF's import goes through the setter into DataContext, so XAML bindings see the view model;
    /// the getter yields null for any other DataContext.
    /// </summary>
    [Import]
    public CaptureInkOptionsViewModel ViewModel
    {
        get { return DataContext as CaptureInkOptionsViewModel; }
        set { DataContext = value; }
    }

    public CaptureInkOptions()
    {
        InitializeComponent();
    }
}
