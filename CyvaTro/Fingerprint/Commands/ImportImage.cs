/*
 * WPF command exported to MEF under the name "Import Image". It hands CanExecute and Execute to
 * the IImportFingerprint that the injected factory creates with false.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Fingerprint.Commands
{
    [Export("Import Image", typeof(ICommand))]
    internal class ImportImage : ICommand
    {
        private readonly IImportFingerprintFactory _importFingerprintFactory;

        [ImportingConstructor]
        public ImportImage(IImportFingerprintFactory importFingerprintFactory)
        {
            _importFingerprintFactory = importFingerprintFactory;
        }

        /// <summary>
        /// Calls the factory again on every read, so CanExecute and Execute each make their own
        /// Create(false) call.
        /// </summary>
        public IImportFingerprint ImportFingerprint
        {
            get { return this._importFingerprintFactory.Create(false); }
        }

        public bool CanExecute(object parameter)
        {
            return this.ImportFingerprint.CanExecute(false);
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
            this.ImportFingerprint.Execute(parameter);
        }
    }
}
