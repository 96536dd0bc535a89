/*
 * Feedback codes carried in RolledPrintResult.Feedback; None has the value zero.
 */
namespace Fenlaza.ISegLib.Enums
{
    public enum FeedbackRolling
    {
        None = 0,
        Finished = 1,
        ShiftedFinger = 2,
        SmallSpeed = 3,
        HighSpeed = 4,
        StaticImage = 5,
        DirectionChanged = 6,
    }
}
