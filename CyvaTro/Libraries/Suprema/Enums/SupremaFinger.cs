/*
 * Finger codes numbered implicitly from 0 (AllFingers) to 19 (PalmRight). GetSupremaFinger
 * produces them and the wrapper sends them to the SDK as int.
 */
using RsSdk;

namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum SupremaFinger
    {
        AllFingers = 0,
        LeftLittle,
        LeftRing,
        LeftMiddle,
        LeftIndex,
        LeftThumb,
        RightThumb,
        RightIndex,
        RightMiddle,
        RightRing,
        RightLittle,
        TwoThumb,
        LeftFour,
        RightFour,
        TwoLeft1,
        TwoLeft2,
        TwoRight2,
        TwoRight1,
        PalmLeft,
        PalmRight
    }
}
