/*
 * Segmentation feedback values kept as a list in SegmentationResult.SegmentationFeedback; each
 * member is a single distinct bit.
 */
namespace Fenlaza.ISegLib.Enums
{
    public enum SegmentationInfoDefines
    {
        SegmentationInfoMissingFingerUnknown = 0x1,
        SegmentationInfoMissingFinger1 = 0x2,
        SegmentationInfoMissingFinger2 = 0x4,
        SegmentationInfoMissingFinger3 = 0x8,
        SegmentationInfoMissingFinger4 = 0x10,

        SegmentationInfoLeftHand = 0x400,
        SegmentationInfoRightHand = 0x800
    }
}
