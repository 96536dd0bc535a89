namespace CyvaTro.Fingerprint.ViewModel.Options;

[Export(typeof(FingerprintDetailsOptionsViewModel))]
public class FingerprintDetailsOptionsViewModel
 : EnrollmentOptionsViewModel
{
    [Import("Finger Move Next")]
    public ICommand Next { get; set; }
    [Import("Finger Move Previous")]
    public ICommand Previous { get; set; }
    [Import("Finger Capture")]
    public ICommand Capture { get; set; }
    [Import("Finger Import")]
    public ICommand Import { get; set; }
}
