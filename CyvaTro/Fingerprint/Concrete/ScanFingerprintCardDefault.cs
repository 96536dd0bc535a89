/*
 * Fallback IScanFingerprint that reports itself as the default, returns false from CanExecute, and
 * ignores Execute.
 */
using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Fingerprint.Concrete;

internal class ScanFingerprintCardDefault : IScanFingerprint

{
    public bool CanExecute(bool isMitreTest)
    {
        return false;
    }

    public void Execute(object parameter)
    {
    }

    public bool IsDefault()
    {
        return true;
    }
}
