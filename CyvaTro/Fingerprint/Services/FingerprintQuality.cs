/*
 * Scores raw fingerprint image quality by passing the bytes, width, height, 8 bits per pixel and
 * ResolutionUtility.Dpi500 to NFIQ.FromRaw, then casting the result to NfiqQualityScore.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using System.ComponentModel.Composition;
using CyvaTro.NBIS;
using System.Drawing;
using CyvaTro.ImageProcessing.Utilities;

namespace CyvaTro.Fingerprint.Services
{
    [Export(typeof(IQualityCheck))]
    public class FingerprintQuality : IQualityCheck
    {
        #region IFingerprintQuality
        public NfiqQualityScore GetImageQuality(byte[] rawImage, Size size)
        {
            return (NfiqQualityScore)NFIQ.FromRaw(rawImage, size.Width, size.Height, 8, ResolutionUtility.Dpi500);
        }
        #endregion
    }
}
