/*
 * Roll directions, sent by SetRollFingerOption and recovered by GetRollDirection through int
 * casts.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum RollDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
        Automatic = 2,
        Manual = 3
    }
}
