using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// "Scan Fingerprint Card": scans the card on the flatbed scanner, then opens the crop page.
/// </summary>
internal class ScanFingerprintCardFlatbed : CardScanToCrop, IScanFingerprint
{
    [Import] private IFlatbedScannerFactory FlatbedScannerFactory { get; set; }

    public bool CanExecute(bool isMitreTest)
    {
        return CanScan(isMitreTest, CaptureDevice.CardScan);
    }

    public async void Execute(object parameter)
    {
        // A new scanner for each run. ScanAsync closes and disposes it.
        var scanner = FlatbedScannerFactory.Create();
        await ScanAsync(scanner, layoutType =>
        {
            // Here the layout is sized from the configured scanner DPI, not from an image width.
            scanner.CardScanLayout = new CardScanLayout(layoutType, (double)FlatbedSettings.ScannerDpi);
            return scanner.StartCaptureAsync();
        });
    }
}
