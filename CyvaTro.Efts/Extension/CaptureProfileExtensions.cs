/*
 * Works out, for each capture profile, its record type, the finger positions it includes or
 * expects, and whether it needs quality values or segmentation. Positions are selected with <=
 * range tests, so these results depend on the order in which FingerPosition members are declared.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using System;
using System.Linq;

namespace CyvaTro.Efts.Extension
{
    public static class CaptureProfileExtensions
    {
        /// <summary>
        /// None shares the Type14 record type; any profile not listed, such as Type15Palms, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static RecordType GetRecordType(this CaptureProfile captureProfile)
        {
            return captureProfile switch
            {
                CaptureProfile.Type04 => RecordType.FingerprintsType4,
                CaptureProfile.Type07 => RecordType.FingerprintsType7,
                CaptureProfile.None or CaptureProfile.Type14 or CaptureProfile.Type14Slaps or CaptureProfile.Type14SlapsBothThumbs
                    => RecordType.FingerprintsType14,

                _ => throw new ArgumentOutOfRangeException(nameof(captureProfile), "The capture profile wasn't one of the expected values")
            };
        }

        /// <summary>
        /// Type14Slaps accepts only the plain range. Every profile other than the two slap ones,
        /// including Type04, Type07, Type14 and None, also accepts rolled positions.
        /// </summary>
        public static bool IsIncluded(this CaptureProfile captureProfile, FingerPosition fingerPosition)
        {
            switch (captureProfile)
            {
                case CaptureProfile.Type14Slaps:
                    if (FingerPosition.PlainRightThumb <= fingerPosition && fingerPosition <= FingerPosition.PlainLeftFour) return true;
                    break;
                case CaptureProfile.Type14SlapsBothThumbs:
                    if (FingerPosition.PlainRightFour <= fingerPosition && fingerPosition <= FingerPosition.PlainBothThumbs) return true;
                    break;
                default:
                    if (FingerPosition.PlainRightThumb <= fingerPosition && fingerPosition <= FingerPosition.PlainLeftFour) return true;
                    if (fingerPosition.IsRolled()) return true;
                    break;
            }

            return false;
        }

        public static bool NeedsQuality(this CaptureProfile captureProfile)
        {
            return captureProfile is CaptureProfile.Type14 or CaptureProfile.Type14Slaps or CaptureProfile.Type14SlapsBothThumbs;
        }

        /// <summary>
        /// Type14 segments only the BioConsent position, and the slap profiles segment their
        /// multi-finger plain images; all other profiles return false.
        /// </summary>
        public static bool NeedsSegmentation(this CaptureProfile captureProfile, FingerPosition fingerPosition)
        {
            switch (captureProfile)
            {
                case CaptureProfile.Type14:
                    if (FingerPosition.BioConsent == fingerPosition) return true;
                    break;
                case CaptureProfile.Type14Slaps:
                    if (FingerPosition.PlainRightFour <= fingerPosition && fingerPosition <= FingerPosition.PlainLeftFour) return true;
                    break;
                case CaptureProfile.Type14SlapsBothThumbs:
                    if (FingerPosition.PlainRightFour <= fingerPosition && fingerPosition <= FingerPosition.PlainBothThumbs) return true;
                    break;
            }

            return false;
        }

        /// <summary>
        /// Type04 and Type07 give the same range. None, Type14 and any other unlisted profile give
        /// an empty array.
        /// </summary>
        public static FingerPosition[] GetExpectedPositions(this CaptureProfile captureProfile)
        {
            var items = EnumExtensions.GetValues<FingerPosition>();
            return captureProfile switch
            {
                CaptureProfile.Type04 => items.Where(x => FingerPosition.RightThumb <= x && x <= FingerPosition.PlainLeftFour).ToArray(),
                CaptureProfile.Type07 => items.Where(x => FingerPosition.RightThumb <= x && x <= FingerPosition.PlainLeftFour).ToArray(),
                CaptureProfile.Type14Slaps => items.Where(x => FingerPosition.PlainRightThumb <= x && x <= FingerPosition.PlainLeftFour).ToArray(),
                CaptureProfile.Type14SlapsBothThumbs => items.Where(x => FingerPosition.PlainRightFour <= x && x <= FingerPosition.PlainBothThumbs).ToArray(),
                CaptureProfile.Type15Palms => new[] { FingerPosition.RightFullPalm, FingerPosition.LeftFullPalm },
                _ => Array.Empty<FingerPosition>()
            };
        }
    }
}
