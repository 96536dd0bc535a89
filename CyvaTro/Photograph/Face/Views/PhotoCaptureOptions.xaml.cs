/*
 * Code-behind for the photo capture options control, exported to MEF as a UserControl tagged
 * "Photo Capture"; the imported view model is stored as, and read back from, DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Photograph.Face.ViewModels;

namespace CyvaTro.Photograph.Face.Views;

/// <summary>
/// Interaction logic for PhotoCaptureOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Photo Capture")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class PhotoCaptureOptions
{
    public PhotoCaptureOptions()
    {
        InitializeComponent();
    }

    [Import]
    public PhotoCaptureOptionsViewModel ViewModel
    {
        get => DataContext as PhotoCaptureOptionsViewModel;
        set => DataContext = value;
    }
}
