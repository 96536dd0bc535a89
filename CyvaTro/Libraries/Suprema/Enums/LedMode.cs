/*
 * Mode LED selectors, which SetModeLed sends to RS_SetModeLED as int.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum LedMode
    {
        All = 0,
        LeftFourSlap = 1,
        RightFourSLap = 2,
        TwoThumb = 3,
        Roll = 4,
        Power = 5
    }
}
