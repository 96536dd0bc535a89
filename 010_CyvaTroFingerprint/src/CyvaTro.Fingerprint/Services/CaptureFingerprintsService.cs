namespace CyvaTro.Fingerprint.Services;

[Export(typeof(ICaptureFingerprintsService))]
public class CaptureFingerprintsService
    : ICaptureFingerprintsService
{
    [Import]
    private IPageActivation PageActivation { get; set; }
    [Import]
    private IEftsFileInfo EftsFileInfo { get; set; }
 
    public void Capture(CaptureProfile captureProfile)
    {
        EftsFileInfo.CaptureProfile = captureProfile;

        PageActivation.Show("Fingerprint Capture");
    }
}
