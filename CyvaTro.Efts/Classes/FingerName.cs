/*
 * Static helpers for the FingerPosition enum with no shared state. GetFingerName maps a position
 * to its display string in Properties.FingerNames. GetFingerCount and GetSide give how many
 * fingers a capture holds and which hand it belongs to. GetFingerPosition splits a multi-finger
 * plain capture into single fingers by index. A caller can loop fingerIndex from 0 to
 * GetFingerCount minus 1 and pass each index to GetFingerPosition; for PlainLeftFour, indexes 0 to
 * 3 give LeftLittle, LeftRing, LeftMiddle and LeftIndex.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Classes
{
    public static class FingerName
    {
        /// <summary>
        /// Extension on the nullable enum, so it can be called on a null value without a null check
        /// by the caller; each listed position returns its string from Properties.FingerNames.
        /// </summary>
        public static string GetFingerName(this FingerPosition? fingerPosition)
        {
            if (fingerPosition != null)
            {
                switch (fingerPosition)
                {
                    case FingerPosition.BioConsent:
                        return Properties.FingerNames.BioConsent;
                    case FingerPosition.Unknown:
                        return Properties.FingerNames.Unknown;
                    case FingerPosition.RightThumb:
                        return Properties.FingerNames.RightThumb;
                    case FingerPosition.RightIndex:
                        return Properties.FingerNames.RightIndex;
                    case FingerPosition.RightMiddle:
                        return Properties.FingerNames.RightMiddle;
                    case FingerPosition.RightRing:
                        return Properties.FingerNames.RightRing;
                    case FingerPosition.RightLittle:
                        return Properties.FingerNames.RightLittle;
                    case FingerPosition.LeftThumb:
                        return Properties.FingerNames.LeftThumb;
                    case FingerPosition.LeftIndex:
                        return Properties.FingerNames.LeftIndex;
                    case FingerPosition.LeftMiddle:
                        return Properties.FingerNames.LeftMiddle;
                    case FingerPosition.LeftRing:
                        return Properties.FingerNames.LeftRing;
                    case FingerPosition.LeftLittle:
                        return Properties.FingerNames.LeftLittle;
                    case FingerPosition.PlainRightThumb:
                        return Properties.FingerNames.PlainRightThumb;
                    case FingerPosition.PlainLeftThumb:
                        return Properties.FingerNames.PlainLeftThumb;
                    case FingerPosition.PlainRightFour:
                        return Properties.FingerNames.PlainRightFour;
                    case FingerPosition.PlainLeftFour:
                        return Properties.FingerNames.PlainLeftFour;
                    case FingerPosition.PlainBothThumbs:
                        return Properties.FingerNames.PlainBothThumbs;
                    case FingerPosition.UnknownPalm:
                        return Properties.FingerNames.UnknownPalm;
                    case FingerPosition.RightFullPalm:
                        return Properties.FingerNames.RightFullPalm;
                    case FingerPosition.RightWritersPalm:
                        return Properties.FingerNames.RightWritersPalm;
                    case FingerPosition.LeftFullPalm:
                        return Properties.FingerNames.LeftFullPalm;
                    case FingerPosition.LeftWritersPalm:
                        return Properties.FingerNames.LeftWritersPalm;
                    case FingerPosition.RightLowerPalm:
                        return Properties.FingerNames.RightLowerPalm;
                    case FingerPosition.RightUpperPalm:
                        return Properties.FingerNames.RightUpperPalm;
                    case FingerPosition.LeftLowerPalm:
                        return Properties.FingerNames.LeftLowerPalm;
                    case FingerPosition.LeftUpperPalm:
                        return Properties.FingerNames.LeftUpperPalm;
                    case FingerPosition.RightOtherPalm:
                        return Properties.FingerNames.RightOtherPalm;
                    case FingerPosition.LeftOtherPalm:
                        return Properties.FingerNames.LeftOtherPalm;
                    case FingerPosition.RightInterdigital:
                        return Properties.FingerNames.RightInterdigital;
                    case FingerPosition.RightThenar:
                        return Properties.FingerNames.RightThenar;
                    case FingerPosition.RightHypothenar:
                        return Properties.FingerNames.RightHypothenar;
                    case FingerPosition.LeftInterdigital:
                        return Properties.FingerNames.LeftInterdigital;
                    case FingerPosition.LeftThenar:
                        return Properties.FingerNames.LeftThenar;
                    case FingerPosition.LeftHypothenar:
                        return Properties.FingerNames.LeftHypothenar;
                    case FingerPosition.PlainRightIndexMiddle:
                        return Properties.FingerNames.PlainRightIndexMiddle;
                    case FingerPosition.PlainRightRingLittle:
                        return Properties.FingerNames.PlainRightRingLittle;
                    case FingerPosition.PlainLeftIndexMiddle:
                        return Properties.FingerNames.PlainLeftIndexMiddle;
                    case FingerPosition.PlainLeftRingLittle:
                        return Properties.FingerNames.PlainLeftRingLittle;
                }
            }

            // Reached on null or on a value with no case above. Nullable ToString gives an empty
            // string for null, and for an unlisted value it gives the enum member's name, or its
            // number if no member has that value.
            return fingerPosition.ToString();
        }

        /// <summary>
        /// Returns 4 for PlainRightFour or PlainLeftFour, 2 for PlainBothThumbs and 1 for every
        /// other value, single fingers and palms alike.
        /// </summary>
        public static int GetFingerCount(FingerPosition handPosition)
        {
            return (handPosition == FingerPosition.PlainRightFour || handPosition == FingerPosition.PlainLeftFour)
                ? 4
                : ((handPosition == FingerPosition.PlainBothThumbs)
                    ? 2
                    : 1);
        }

        /// <summary>
        /// Maps a position to its hand, covering single fingers, plain captures, palm areas and the
        /// two-finger plain pairs; PlainBothThumbs is the only value mapped to Both.
        /// </summary>
        public static Side? GetSide(FingerPosition fingerPosition)
        {
            switch (fingerPosition)
            {
                case FingerPosition.RightThumb:
                case FingerPosition.RightIndex:
                case FingerPosition.RightMiddle:
                case FingerPosition.RightRing:
                case FingerPosition.RightLittle:
                case FingerPosition.PlainRightThumb:
                case FingerPosition.PlainRightFour:
                case FingerPosition.RightFullPalm:
                case FingerPosition.RightWritersPalm:
                case FingerPosition.RightLowerPalm:
                case FingerPosition.RightUpperPalm:
                case FingerPosition.RightOtherPalm:
                case FingerPosition.RightInterdigital:
                case FingerPosition.RightThenar:
                case FingerPosition.RightHypothenar:
                case FingerPosition.PlainRightIndexMiddle:
                case FingerPosition.PlainRightRingLittle:
                    return Side.Right;
                case FingerPosition.LeftThumb:
                case FingerPosition.LeftIndex:
                case FingerPosition.LeftMiddle:
                case FingerPosition.LeftRing:
                case FingerPosition.LeftLittle:
                case FingerPosition.PlainLeftThumb:
                case FingerPosition.PlainLeftFour:
                case FingerPosition.LeftFullPalm:
                case FingerPosition.LeftWritersPalm:
                case FingerPosition.LeftLowerPalm:
                case FingerPosition.LeftUpperPalm:
                case FingerPosition.LeftOtherPalm:
                case FingerPosition.LeftInterdigital:
                case FingerPosition.LeftThenar:
                case FingerPosition.LeftHypothenar:
                case FingerPosition.PlainLeftIndexMiddle:
                case FingerPosition.PlainLeftRingLittle:
                    return Side.Left;
                case FingerPosition.PlainBothThumbs:
                    return Side.Both;

                // BioConsent, Unknown, UnknownPalm and any value not listed above have no side, so
                // callers must handle a null result.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns a multi-finger capture plus a zero-based index into the single finger at that
        /// index. A single-finger or palm position, or an index outside a case's listed range,
        /// falls through to the final return and comes back unchanged.
        /// </summary>
        public static FingerPosition GetFingerPosition(FingerPosition handPosition, int fingerIndex)
        {
            switch (handPosition)
            {
                // The left hand runs from little toward index, while PlainRightFour below runs
                // from index toward little; the two-finger left pairs follow the same left-hand
                // order.
                case FingerPosition.PlainLeftFour:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.LeftLittle;
                        case 1:
                            return FingerPosition.LeftRing;
                        case 2:
                            return FingerPosition.LeftMiddle;
                        case 3:
                            return FingerPosition.LeftIndex;
                    }
                    break;

                case FingerPosition.PlainRightFour:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.RightIndex;
                        case 1:
                            return FingerPosition.RightMiddle;
                        case 2:
                            return FingerPosition.RightRing;
                        case 3:
                            return FingerPosition.RightLittle;
                    }
                    break;

                // Index 0 is the left thumb and index 1 the right thumb.
                case FingerPosition.PlainBothThumbs:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.LeftThumb;
                        case 1:
                            return FingerPosition.RightThumb;
                    }
                    break;

                case FingerPosition.PlainRightIndexMiddle:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.RightIndex;
                        case 1:
                            return FingerPosition.RightMiddle;
                    }
                    break;

                case FingerPosition.PlainRightRingLittle:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.RightRing;
                        case 1:
                            return FingerPosition.RightLittle;
                    }
                    break;

                case FingerPosition.PlainLeftIndexMiddle:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.LeftMiddle;
                        case 1:
                            return FingerPosition.LeftIndex;
                    }
                    break;

                case FingerPosition.PlainLeftRingLittle:
                    switch (fingerIndex)
                    {
                        case 0:
                            return FingerPosition.LeftLittle;
                        case 1:
                            return FingerPosition.LeftRing;
                    }
                    break;

                // Plain thumbs ignore fingerIndex and give the matching single thumb for any
                // index.
                case FingerPosition.PlainRightThumb:
                    return FingerPosition.RightThumb;

                case FingerPosition.PlainLeftThumb:
                    return FingerPosition.LeftThumb;
            }
            // For example, (PlainRightFour, 4) matches no inner case, breaks out and returns
            // PlainRightFour; (RightIndex, 0) matches no outer case and returns RightIndex.
            return handPosition;
        }
    }
}
