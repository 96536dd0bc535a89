using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Abstract
{
    /// <summary>
    /// The null-object implementation always passes, so handedness is never flagged by default.
    /// </summary>
    public interface IHandCheck
    {
        //returns false if hand check failed
        bool CheckHandedness(FingerPosition fingerPosition);
    }
}
