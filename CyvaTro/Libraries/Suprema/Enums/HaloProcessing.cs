/*
 * A two-valued disable/enable switch with the explicit values 0 and 1.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum HaloProcessing
    {
        Disable = 0,
        Enable = 1
    }
}
