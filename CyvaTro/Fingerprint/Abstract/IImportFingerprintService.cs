/*
 * Contract for an import aimed at one finger position, returning nothing.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IImportFingerprintService
    {
        void Import(FingerPosition fingerPosition);
    }
}
