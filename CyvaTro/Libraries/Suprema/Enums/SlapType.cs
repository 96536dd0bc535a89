/*
 * Slap layouts that the SlapType property derives from the device's current CaptureMode.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum SlapType
    {
        LeftFour = 1,
        RightFour = 2,
        FourFinger = 3,
        TwoThumbs = 4,
        TwoFingers = 5,
        OneFinger = 6,
        OneFingerRoll = 7
    }
}
