/*
 * MEF-exported command-like contract: Execute takes an object, CanExecute depends on the Mitre
 * test flag, and IsDefault marks a default.
 */
using System.ComponentModel.Composition;

namespace CyvaTro.Fingerprint.Abstract
{
    [InheritedExport]
    public interface IImportFingerprint
    {
        void Execute(object parameter);

        bool CanExecute(bool isMitreTest);

        bool IsDefault();
    }
}
