/*
 * Contract for marking one finger position with a FingerColor, optionally blinking, plus a
 * parameterless Clear.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ILights
    {
        void Show(FingerPosition fingerPosition, FingerColor fingerColor, bool blink = false);
        void Clear();
    }
}
