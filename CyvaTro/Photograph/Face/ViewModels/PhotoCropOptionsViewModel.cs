/*
 * Options-panel view model for photo cropping; MEF injects the crop command, which may be null,
 * and the Go Back command, which must have an export.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Photograph.Face.ViewModels;

[Export(typeof(PhotoCropOptionsViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PhotoCropOptionsViewModel : EnrollmentOptionsViewModel
{
    [Import("Photo Crop Image", AllowDefault = true)]
    public ICommand PhotoCropImage { get; set; }

    [Import("Go Back")]
    public ICommand GoBack { get; set; }
}
