/*
 * Wraps GreenbitNfiq2 as an IQualityCheck: construction loads it, the finalizer unloads it, and
 * scoring passes raw pixels with their dimensions.
 */
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.Greenbit.Sdk;

namespace CyvaTro.Libraries.Greenbit.Services;

public class Nfiq2Quality : IQualityCheck
{
    public Nfiq2Quality()
    {
        GreenbitNfiq2.Load();
    }
    
    public NfiqQualityScore GetImageQuality(byte[] rawImage, Size size)
    {
        GreenbitNfiq2.GetImageQuality(rawImage, (uint)size.Width, (uint)size.Height, out uint quality);
        // The raw quality number is cast straight to the enum.
        return (NfiqQualityScore)quality;
    }

    ~Nfiq2Quality()
    {
        GreenbitNfiq2.Unload();
    }
}
