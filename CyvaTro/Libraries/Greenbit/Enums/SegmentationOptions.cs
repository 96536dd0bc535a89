using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Int-backed flags using bits 0 to 15 with no gaps, combined with | into one option word. For
    /// example, HaloLatentElimination | SegmentVerticalRotation is 0x3. Several members say they
    /// apply only to flat or only to palm print images, so combining them with other image types
    /// should not be relied upon to have any effect.
    /// </summary>
    [Flags]
    public enum SegmentationOptions
    {
        /// <summary>
        /// Enable the segmentation for halo-latent images
        /// </summary>
        HaloLatentElimination = 0x00000001,

        /// <summary>
        /// Used only for pressed fingerprint segmentation. To better highlight bed
        /// features, the segment image is returned rotated of 90 deg when
        /// acquisition and stored image are not setup correctly. For example store
        /// the single middle fingerprint on the stored image in vertical direction.
        /// To obtain comparable segments and better performance the rotation is
        /// made only in few cases evaluating the orientation and bifurcation of the
        /// ridges.
        /// </summary>
        SegmentVerticalRotation = 0x00000002,

        /// <summary>
        /// Used only for plam print segmentation. In this way fingerprints are
        /// still recognized but not separated from the palm print. They are
        /// removed from the image.
        /// </summary>
        PalmPrintImageDeleteFingerSegments = 0x00000004,

        /// <summary>
        /// Used only for plam print segmentation. Default quality value is zero.
        /// Quality values ranges into 0 to 100. Higer value is higer image quality.
        /// </summary>
        PalmPrintImageQualityCalculation = 0x00000008,

        // New for sensor 328W
        Dpi1000PrintImageProcessing = 0x00000010,

        FastProcessingSegmentNumberOnly = 0x00000020,

        DisableLeftRightHandMixupCheck = 0x00000040,

        FastProcessingPreliminarySegmentData = 0x00000080,

        AllowIncompleteSlapSegmentsDataGeneration = 0x00000100,

        /// <summary>
        /// Used only for flat fingerprint images
        /// </summary>
        RefineDryFingerprintImage = 0x00000200,

        /// <summary>
        /// Used only for flat fingerprint images
        /// </summary>
        RefineWetFingerprintImage = 0x00000400,

        /// <summary>
        /// No ridges and no images border but background is removed as well
        /// </summary>
        RefineFingerprintContrastAndCleanBackground = 0x00000800,

        /// <summary>
        /// Used only for flat fingerprint images
        /// </summary>
        RefineDryFingerprintImageAgeCreasesUntouched = 0x00001000,

        /// <summary>
        /// Inked images have bad quality so it sets FCQT_BAD quality in any case
        /// </summary>
        PaperCardInkPrint = 0x00002000,

        /// <summary>
        /// Force Joint finger image + Joint segment pos instead of Plan finger
        /// </summary>
        JointFingerIsThumb = 0x00004000,

        SegmentImageAsBoundingBox = 0x00008000,
    }
}
