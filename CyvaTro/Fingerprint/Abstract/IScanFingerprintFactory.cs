/*
 * Creates an IScanFingerprint for the given Mitre test flag.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IScanFingerprintFactory
    {
        IScanFingerprint Create(bool isMitreTest);
    }
}
