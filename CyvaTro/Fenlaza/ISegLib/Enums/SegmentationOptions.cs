/*
 * Segmentation options whose nonzero members are single bits, combinable with bitwise OR.
 */
namespace Fenlaza.ISegLib.Enums
{
    public enum SegmentationOptions
    {
        None = 0,
        NoisyBackground = 1,
        NNAlgorithm = 2,
        ImageRotationAllow = 4
    }
}
