/*
 * Beep patterns, which Beep sends to RS_Beep as their int values.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum BeepPattern
    {
        None = 0,
        Pattern1 = 1,
        Pattern2 = 2
    }
}
