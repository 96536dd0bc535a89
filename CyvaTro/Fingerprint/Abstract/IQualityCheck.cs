/*
 * Contract that rates a raw image of a given size as an NfiqQualityScore.
 */
using System.Drawing;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IQualityCheck
    {
        NfiqQualityScore GetImageQuality(byte[] rawImage, Size size);
    }
}
