/*
 * Groups three pairs of integer quality thresholds, all starting at zero, with image dimensions
 * defaulting to 500 by 500 and UnavailabilityReason to -1.
 */
namespace CyvaTro.Libraries.Greenbit.Structs
{
    internal class SegmentsConfigurationData
    {
        public int NfiqQualityThreshold1;
        public int NfiqQualityThreshold2;

        public int Nfiq2QualityThreshold1;
        public int Nfiq2QualityThreshold2;

        public int GbQualityThreshold1;
        public int GbQualityThreshold2;

        public int ImageSizeX = 500;
        public int ImageSizeY = 500;
        public int UnavailabilityReason = -1;
    }
}
