/*
 * Declares a check that maps a finger position to an integer result.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Abstract
{
    public interface IAngleCheck
    {
        int CheckAngle(FingerPosition fingerPosition);
    }
}
