/*
 * Exports a non-shared MEF IQuality part that passes a fingerprint when the Fenlaza segmentation
 * score exceeds a fixed threshold.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Libraries.Fenlaza.Services;

namespace CyvaTro.Fingerprint.Checks.Quality.Fenlaza.Services;

[Export(typeof(IQuality))]
[ExportMetadata("IsNullObject", false)]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class FenlazaQualityCheck : IQuality
{
    public FenlazaQualityCheck()
    {
    }

    public bool CheckQuality(FingerPosition fingerPosition)
    {
        // The comparison is strict, so a score of 50 fails and 51 passes.
        return FenlazaSegmentation.CheckQuality() > 50;
    }
}
