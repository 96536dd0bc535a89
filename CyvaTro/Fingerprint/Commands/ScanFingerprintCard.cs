/*
 * WPF command exported to MEF under "Scan Fingerprint Card". It hands CanExecute and Execute to
 * the IScanFingerprint that the injected factory creates with false.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.Fingerprint.Abstract;
namespace CyvaTro.Fingerprint.Commands
{
    [Export("Scan Fingerprint Card", typeof(ICommand))]
    internal class ScanFingerprintCard : ICommand
    {
        private readonly IScanFingerprintFactory _scanFingerprintFactory;

        [ImportingConstructor]
        public ScanFingerprintCard(IScanFingerprintFactory scanFingerprintFactory)
        {
            _scanFingerprintFactory = scanFingerprintFactory;
        }

        /// <summary>
        /// Calls the factory again on every read, so CanExecute and Execute each make their own
        /// Create(false) call.
        /// </summary>
        public IScanFingerprint ScanFingerprint => _scanFingerprintFactory.Create(false);

        public bool CanExecute(object parameter)
        {
            return ScanFingerprint.CanExecute(false);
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
