/*
 * Options-panel view model for photo capture that inherits the enrollment options and gets its
 * grab and cancel commands from MEF by contract name; either command may be null.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Photograph.Face.ViewModels;

[Export(typeof(PhotoCaptureOptionsViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PhotoCaptureOptionsViewModel : EnrollmentOptionsViewModel
{
    [Import("Photo Grab", AllowDefault = true)]
    public ICommand PhotoGrab { get; set; }

    [Import("Photo Cancel", AllowDefault = true)]
    public ICommand PhotoCancel { get; set; }
}
