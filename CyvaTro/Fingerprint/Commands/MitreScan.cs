/*
 * WPF command exported to MEF under "Scan Mitre Test Targets". It hands CanExecute and Execute to
 * the IScanFingerprint that the injected factory creates with true.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Fingerprint.Commands
{
    [Export("Scan Mitre Test Targets", typeof(ICommand))]
    internal class MitreScan : ICommand
    {
        private readonly IScanFingerprintFactory _scanFingerprintFactory;

        [ImportingConstructor]
        public MitreScan(IScanFingerprintFactory scanFingerprintFactory)
        {
            _scanFingerprintFactory = scanFingerprintFactory;
        }

        /// <summary>
        /// Calls the factory again on every read, so CanExecute and Execute each make their own
        /// Create(true) call.
        /// </summary>
        public IScanFingerprint ScanFingerprint => _scanFingerprintFactory.Create(true);

        public bool CanExecute(object parameter)
        {
            return ScanFingerprint.CanExecute(true);
        }

        /// <summary>
        /// Tied to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute whenever it
        /// raises that event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            ScanFingerprint.Execute(parameter);
        }
    }
}
