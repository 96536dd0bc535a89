/*
 * Flat auto-capture sensitivity levels, which FlatAutoSensitivity sends to RS_SetCaptureMode as
 * int.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum AutoSensitivity
    {
        Normal = 0,
        High = 1,
        Higher = 2
    }
}
