/*
 * Self-test kinds, each sent to RS_SelfTest as its int value.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum SelfTest
    {
        Illumination = 1,
        Dirt = 2
    }
}
