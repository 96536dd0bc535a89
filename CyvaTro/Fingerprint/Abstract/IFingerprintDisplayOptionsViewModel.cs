/*
 * Exposes WPF commands for capture, card scan and calibration, with flags a view can bind to for
 * enabling the last two.
 */
using System.Windows.Input;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IFingerprintDisplayOptionsViewModel
    {
        ICommand CaptureFingerprints { get; }
        bool CanScanCard { get; }
        ICommand ScanCard { get; }
        bool CanCalibrate { get; }
        ICommand CalibrateScanner { get; }
    }
}
