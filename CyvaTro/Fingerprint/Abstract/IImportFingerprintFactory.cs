/*
 * Creates an IImportFingerprint for the given Mitre test flag.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IImportFingerprintFactory
    {
        IImportFingerprint Create(bool isMitreTest);
    }
}
