namespace CyvaTro.Fingerprint.ViewModel.Options;

[Export(typeof(IFingerprintDisplayOptionsViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintDisplayOptionsViewModel
    : EnrollmentOptionsViewModel, IFingerprintDisplayOptionsViewModel
{
    public bool Type04Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.ClassA;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.ClassA;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.ClassA) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.FingercyvaTroner);
        }
    }
    public bool Type07Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.RightFlat;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.RightFlat;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.RightFlat) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.FingercyvaTroner);
        }
    }
    public bool Type14Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.LeftFlat;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.LeftFlat;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.LeftFlat) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.FingercyvaTroner);
        }
    }
    public bool Type14SlapsVisible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.LeftFlatWithSingleThumbs;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.LeftFlatWithSingleThumbs;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.LeftFlatWithSingleThumbs) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.FingercyvaTroner);
        }
    }
    public bool Type14SlapsBothThumbsVisible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.LeftFlatWithDoubleThumbs;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.LeftFlatWithDoubleThumbs;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.LeftFlatWithDoubleThumbs) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.FingercyvaTroner);
        }
    }

    [Import("Capture Fingerprints", AllowDefault = true)]
    public ICommand CaptureFingerprints { get; set; }

    public bool CanScanCard => ScanCard.CanExecute(null);
    [Import("Scan Fingerprint Card", AllowDefault = true)]
    public ICommand ScanCard { get; set; }

    public bool CanImportImage => ImportImage.CanExecute(null);
    [Import("Import Image", AllowDefault = true)]
    public ICommand ImportImage { get; set; }

    public bool CanImportEfts => ImportFingerprints.CanExecute(null);
    [Import("Import Fingerprints", AllowDefault = true)]
    public ICommand ImportFingerprints { get; set; }

    public bool CanCalibrate => CalibrateScanner.CanExecute(null);
    [Import("Calibrate Scanner", AllowDefault = true)]
    public ICommand CalibrateScanner { get; set; }
}
