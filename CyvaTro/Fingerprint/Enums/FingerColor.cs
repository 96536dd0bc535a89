/*
 * Colors passed to ILights.Show; None comes first, so it is the zero default.
 */
namespace CyvaTro.Fingerprint.Enums
{
    public enum FingerColor
    {
        None,
        Green,
        Yellow,
        Red,
        Unknown,
        Amber,
        Blue
    }
}
