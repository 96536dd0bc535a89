/*
 * Declares an enrollment options view model, exported by MEF as a new instance per import, that
 * adds two commands imported by contract name.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Signature.ViewModel;

[Export(typeof(CaptureInkOptionsViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CaptureInkOptionsViewModel : EnrollmentOptionsViewModel
{
    [Import("Signature Grab")]
    public ICommand SignatureGrab { get; set; }
        
    [Import("Go Back")]
    public ICommand GoBackCommand { get; set; }
}
