/*
 * Imports a fingerprint for one finger position from a user-chosen BMP file into the open EFTS
 * file. The image is converted to grayscale raw bytes and segmented against the file's
 * annotations. The raw image is stored, along with quality scores and segments when the capture
 * profile calls for them, and the change is then announced.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using DrawingImage = System.Drawing.Image;
using System.Drawing;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Fingerprint.Services
{
    [Export(typeof(IImportFingerprintService))]
    public class ImportFingerprintService : IImportFingerprintService
    {
        [Import]
        private IEftsFileInfo EftsFileInfo { get; set; }

        [Import]
        private IFingerprintSegmentorFactory FingerprintSegmentorFactory { get; set; }

        public void Import(FingerPosition fingerPosition)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Import Image";
            dialog.DefaultExt = "bmp";
            dialog.Filter = "Image Files|*.bmp";
            dialog.Multiselect = false;

            // A cancelled or closed dialog leaves the EFTS file untouched.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            Bitmap image = DrawingImage.FromFile(dialog.FileName) as Bitmap;
            byte[] raw = Bitmaps.GetGrayscaleRawFromBitmap(image);

            // Segmentation runs once, and its result feeds both the quality scores and the segment
            // storage below.
            FingerprintSegment[] segmentResult = FingerprintSegmentorFactory.Create().SegmentSlap(EftsFileInfo.EftsFile.Annotations, fingerPosition, raw, new Size(image.Width, image.Height));

            // Save the fingerprint related info into the EFTS file.
            EftsFileInfo.EftsFile.Fingerprints.SetFingerprint(fingerPosition, raw, new Size(image.Width, image.Height));
            // Quality depends only on the capture profile, while storing segments also depends on
            // the finger position.
            if (CaptureProfileExtensions.NeedsQuality(EftsFileInfo.CaptureProfile.Value))
            {
                EftsFileInfo.EftsFile.Fingerprints.SetFingerprintQuality(fingerPosition, segmentResult);
            }
            if (CaptureProfileExtensions.NeedsSegmentation(EftsFileInfo.CaptureProfile.Value, fingerPosition))
            {
                EftsFileInfo.EftsFile.Fingerprints.SetFingerprintSegments(fingerPosition, segmentResult);
            }
            
            // Tell the rest of the system that a fingerprint has been captured.
            EftsFileInfo.EftsFile.Fingerprints.OnChanged(fingerPosition);
        }

    }
}
