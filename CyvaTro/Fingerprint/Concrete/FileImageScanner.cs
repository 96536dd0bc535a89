/*
 * Stands in for a scanner by reading a card image from disk. StartCapture loads the file, derives
 * its resolution from the card layout's width in inches, raises ImageCaptured with the image, then
 * raises Finished. Calibration, the async capture and the device methods do nothing or refuse.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// "Scans" an image file of a card: raises ImageCaptured with the whole image, its resolution taken from the
/// image width and the width of the card layout, then Finished.
/// </summary>
[Export(typeof(IFileImageScanner))]
[PartCreationPolicy(CreationPolicy.NonShared)]
internal class FileImageScanner : IFileImageScanner
{
    public bool IsScanning { get; private set; }
    public bool IsCalibrationSupported => false;
    public bool CanScanCard => true;
    public bool IsMitreTest { get; set; }
    public bool RelayOnly { get; set; }

    public FingerPosition? Position { get; set; }
    public CardScanLayout CardScanLayout { get; set; }
    public MakeModelSerialNo MakeModelSerialNo { get; } = new MakeModelSerialNo();

    public event EventHandler<EventArgs> ScannerInitialized;
    public event EventHandler<FingerprintCaptureEventArgs> ImageCaptured;
    public event EventHandler<SignatureCaptureEventArgs> SignatureCaptured;
    public event EventHandler<ErrorMessageEventArgs> ErrorMessage;
    public event EventHandler<EventArgs> Finished;

    public void Initialize()
    {
        ScannerInitialized?.Invoke(this, EventArgs.Empty);
    }

    public Task StartCapture(string fileName, Type cardScanLayout)
    {
        IsScanning = true;
        try
        {
            Bitmap image;
            // The copy is a separate bitmap, so the file-backed one is disposed at once and the
            // file is not held open.
            using (var file = new Bitmap(fileName))
                image = new Bitmap(file);

            CardScanLayout = new CardScanLayout(cardScanLayout, image.Width);
            // Resolution is pixel width over layout width in inches, rounded: 4000 px across 8 in
            // gives 500 dpi.
            var dpi = (int)Math.Round(image.Width / CardScanLayout.LayoutInches.Width);
            image.SetResolution(dpi, dpi);

            ImageCaptured?.Invoke(this, new FingerprintCaptureEventArgs { Image = image, Size = image.Size, DotsPerInch = dpi });
        }
        finally
        {
            // Finished is raised even when loading fails, and the exception still reaches the
            // caller after it.
            IsScanning = false;
            Finished?.Invoke(this, EventArgs.Empty);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Throws NotSupportedException, since this scanner needs a file name.
    /// </summary>
    public Task StartCaptureAsync()
    {
        throw new NotSupportedException("A file image is scanned with StartCapture(fileName, cardScanLayout).");
    }

    public Task StartCalibrationAsync()
    {
        return Task.CompletedTask;
    }

    public void AbortCapture()
    {
    }

    public void CloseAllDevices()
    {
    }

    public void Dispose()
    {
    }
}
