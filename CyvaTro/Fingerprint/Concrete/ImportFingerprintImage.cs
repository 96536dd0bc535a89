/*
 * Lets the user pick one image file of a scanned card and runs it through the shared card-scan
 * flow, where the file scanner reads it and the crop page opens.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// "Import Image": reads a scanned card from an image file, then opens the crop page.
/// </summary>
internal class ImportFingerprintImage : CardScanToCrop, IImportFingerprint
{
    [Import] private IFileImageScanner FileImageScanner { get; set; }

    public bool CanExecute(bool isMitreTest)
    {
        // Applies only when the enrollment mode allows image-scan capture.
        return CanScan(isMitreTest, CaptureDevice.ImageScan);
    }

    public async void Execute(object parameter)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Title = "Import Image";
        dialog.Filter = "Image Files|*.bmp;*.png;*.jpg;*.jpeg;*.tif;*.tiff|All Files (*.*)|*.*";
        dialog.Multiselect = false;

        if (dialog.ShowDialog() != true)
        {
            return;
        }

        // The lambda receives the layout type ScanAsync chose and passes it on with the picked
        // file.
        await ScanAsync(FileImageScanner, layoutType => FileImageScanner.StartCapture(dialog.FileName, layoutType));
    }
}
