/*
 * Crop page exported through MEF as a non-shared UserControl on the demographic base. It only
 * binds the imported crop view model as its DataContext, leaving the crop behaviour to that view
 * model.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI.Views.Demographic;

namespace CyvaTro.Fingerprint.Views;

/// <summary>
/// Interaction logic for FingerprintCropPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Fingerprint Crop")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintCropPage : DemographicBase
{
    public FingerprintCropPage()
    {
        InitializeComponent();
    }

    [Import]
    public FingerprintCropViewModel ViewModel
    {
        get => DataContext as FingerprintCropViewModel;
        set => DataContext = value;
    }
}
