/*
 * Capture modes, sent as int to RS_SetCaptureMode. The SlapType property maps five of them and
 * throws for the other five.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum CaptureMode
    {
        Disabled = 0,
        RollFinger = 1,
        FlatSingleFinger = 2,
        FlatTwoFingers = 3,
        FlatLeftFourFingers = 4,
        FlatRightFourFingers = 5,
        FlatLeftPalm = 6,
        FlatRightPalm = 7,
        FlatSingleFingerEx = 18,
        FlatTwoFingersEx = 19
    }
}
