/*
 * Pre-processing modes, sent by SetPreProcessing and read back by GetPreProcessing through int
 * casts.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum PreProcessing
    {
        HighVisibility = 2,
        Balanced = 3
    }
}
