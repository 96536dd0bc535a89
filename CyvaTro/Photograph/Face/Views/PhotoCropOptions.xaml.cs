/*
 * Code-behind class CropPhotoOptions for the crop options control, exported to MEF as a
 * UserControl tagged "Photo Crop"; the imported PhotoCropOptionsViewModel is stored as, and read
 * back from, DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Photograph.Face.ViewModels;

namespace CyvaTro.Photograph.Face.Views;

/// <summary>
/// Interaction logic for PhotoCropOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Photo Crop")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class CropPhotoOptions
{
    public CropPhotoOptions()
    {
        InitializeComponent();
    }

    [Import]
    public PhotoCropOptionsViewModel ViewModel
    {
        get => DataContext as PhotoCropOptionsViewModel;
        set => DataContext = value;
    }
}
