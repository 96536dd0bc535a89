/*
 * Declares a pass-or-fail quality check for a given finger position.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Abstract
{
    public interface IQuality
    {
        bool CheckQuality(FingerPosition fingerPosition);
    }
}
