/*
 * Turns a fingerprint or palm record of an EFTS file into a cropped, enhanced WPF bitmap for card
 * printing, and looks up a finger's annotation text. GetFingerprintImage drives the flow.
 * GetRawData picks the record, and GetImage builds a grayscale image and straightens four-finger
 * slaps. The segmentor then locates fingers in that image, and their rectangles decide the crop
 * that GetBitmapSource enhances.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Segmentation;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.ImageProcessing.Extensions;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.ImageProcessing.Services;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Helpers;

namespace CyvaTro.Printing.CardPrinting.Services
{
    [Export(typeof(IFingerprintService))]
    public class FingerprintService : IFingerprintService
    {
        /// <summary>
        /// Created once in the constructor from the factory and reused for every call on this
        /// instance.
        /// </summary>
        private readonly ISegmentor _segmentor;

        [ImportingConstructor]
        public FingerprintService(IFingerprintSegmentorFactory fingerprintSegmentorFactory)
        {
            _segmentor = fingerprintSegmentorFactory.Create();
        }

        public System.Windows.Media.Imaging.BitmapSource GetFingerprintImage(EftsFile eftsFile,
            CardPrintSettings cardPrintSettings, PrintingOptions printingOptions,
            FingerPosition fingerPosition, Size targetSize, bool getFromSlaps)
        {
            // With getFromSlaps the image is read from the position GetSlapTargetBothThumbs gives,
            // and the requested finger is picked out of it after segmentation.
            var localFingerPosition = getFromSlaps ? fingerPosition.GetSlapTargetBothThumbs() : fingerPosition;

            var (rawData, size, resolution) = GetRawData(eftsFile, localFingerPosition);

            // If the record gives no raw data, size or resolution, the caller gets null rather
            // than an exception.
            if (rawData == null || size == null || resolution == null)
            {
                return null;
            }

            // inputDPI is the nominal resolution of the image (determines print dimensions)
            cardPrintSettings.DitheringSettings.InputDPI = resolution.Value;

            
            // GetBitmapSource below reads back the InputDPI just stored, so that assignment has to
            // stay ahead of it.
            using (var image = GetImage(rawData, size.Value, cardPrintSettings.SlapRotation, localFingerPosition))
            {
                // Segmentation runs on the rotated pixels, so its rectangles share coordinates
                // with the image cropped below.
                var fingerprintSegments = _segmentor.SegmentSlap(eftsFile.Annotations, localFingerPosition, image.Bytes, image.Size);

                if (getFromSlaps)
                {
                    fingerprintSegments = fingerprintSegments.Where(x => x.Position == fingerPosition).ToArray();
                }

                // When segmentation finds nothing, or the slap holds no segment for the requested
                // finger, the whole image stands in as one Good segment so a crop can still be
                // computed.
                if (fingerprintSegments.Length == 0)
                {
                    fingerprintSegments = new[] { new FingerprintSegment { Position = fingerPosition, Quality = NfiqQualityScore.Good, Rectangle = new Rectangle(0, 0, image.Size.Width, image.Size.Height) } };
                }

                // The crop comes from the segments, the image size and the requested target size;
                // only the cropped part is enhanced.
                using (var modifiedImage = image.GetSubRect(RegionOfInterest.Determine(fingerprintSegments, image.Size, targetSize)))
                {
                    return GetBitmapSource(modifiedImage, cardPrintSettings.DitheringSettings);
                }
            }
        }

        private (int, int) GetMinMaxLevels(FingerprintSegment[] fingerprintSegments, Image<Gray, byte> image, double blackPointPercent, double whitePointPercent)
        {
            var minLevel = 0;
            var maxLevel = 0;

            foreach (var fingerprintSegment in fingerprintSegments)
            {
                image.ROI = fingerprintSegment.Rectangle;

                var (localMinLevel, localMaxLevel) = image.GetMinMaxLevels(blackPointPercent, whitePointPercent);

                minLevel += localMinLevel;
                maxLevel += localMaxLevel;
            }

            image.ROI = Rectangle.Empty;

            minLevel = minLevel / fingerprintSegments.Length;
            maxLevel = maxLevel / fingerprintSegments.Length;
            
            return (minLevel, maxLevel);
        }

        /// <summary>
        /// Runs the black-and-white enhancement and tags the bitmap with InputDPI; the enhanced
        /// image is disposed here, the input stays with the caller.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource GetBitmapSource(Image<Gray, byte> image, DitheringSettings ditheringSettings)
        {
            using (var enhanced = BlackWhitePrintService.Enhance(image))
            {
                return Bitmaps.ImageToBitmapSource(enhanced, ditheringSettings.InputDPI);
            }
        }

        /// <summary>
        /// The caller must dispose the returned image; the one wrapping rawData is disposed on
        /// exit, which is why the no-rotation path clones it.
        /// </summary>
        private static Image<Gray, byte> GetImage(byte[] rawData, Size size, int slapRotation, FingerPosition fingerPosition)
        {
            var image = new Image<Gray, byte>(size) { Bytes = rawData };
            using (image)
            {
                if (slapRotation == 0 || !fingerPosition.IsFourFingerFlat())
                {
                    return image.Clone();
                }

                // The right slap turns the other way: with SlapRotation 5, PlainRightFour is
                // rotated by -5 and any other four-finger flat position by 5.
                if (fingerPosition == FingerPosition.PlainRightFour)
                {
                    slapRotation *= -1;
                }

                // Passing true keeps the original size, so corners may be cut off; areas uncovered
                // by the turn are filled with white (255).
                return image.Rotate(slapRotation, new Gray(255), true);
            }
        }

        /// <summary>
        /// Palm positions read from the Palms records, every other position from Fingerprints; the
        /// caller checks each of the three values for null.
        /// </summary>
        private static (byte[] rawData, Size? size, int? resolution) GetRawData(EftsFile eftsFile, FingerPosition fingerPosition)
        {
            if (fingerPosition.IsPalm())
            {
                return (eftsFile.Palms.GetRawImageData(fingerPosition), eftsFile.Palms.GetImageSize(fingerPosition), eftsFile.Palms.GetImageResolution(fingerPosition));
            }
            return (eftsFile.Fingerprints.GetRawImageData(fingerPosition), eftsFile.Fingerprints.GetImageSize(fingerPosition), eftsFile.Fingerprints.GetImageResolution(fingerPosition));
        }

        public string GetAnnotationDescription(EftsFile eftsFile, FingerPosition fingerPosition)
        {
            // A position with no annotation yields null; otherwise the text comes from the file's
            // Validation through GetAmpPrintValue.
            var annotation = eftsFile.Annotations[fingerPosition];
            if (annotation == null)
            {
                return null;
            }
            return eftsFile.Validation.GetAmpPrintValue(annotation);
        }

    }
}
