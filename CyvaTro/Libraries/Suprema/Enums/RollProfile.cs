/*
 * Roll profiles, numbered from 1, which SetRollFingerOption sends together with a direction.
 */
namespace CyvaTro.Libraries.Suprema.Enums
{
    public enum RollProfile
    {
        Low = 1,
        Normal = 2,
        High = 3
    }
}
