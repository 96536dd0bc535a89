/*
 * Code-behind for the photo capture page, exported as a UserControl named "Photo Capture"; MEF
 * injects its view model as DataContext, and OptionsPage returns the same "Photo Capture" tag the
 * capture options control is exported under.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Photograph.Face.ViewModels;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Photograph.Face.Views;

/// <summary>
/// Interaction logic for PhotoCapturePage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Photo Capture")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class PhotoCapturePage
{
    public PhotoCapturePage()
    {
        InitializeComponent();
    }

    [Import]
    public PhotoCaptureViewModel ViewModel
    {
        get => DataContext as PhotoCaptureViewModel;
        set => DataContext = value;
    }

    public override string OptionsPage => "Photo Capture";
}
