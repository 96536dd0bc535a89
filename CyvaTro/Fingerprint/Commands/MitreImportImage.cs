/*
 * Exported to MEF under "Import Mitre Test Targets". It works like ImportImage, except that both
 * the factory call and the CanExecute check pass true.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Fingerprint.Commands
{
    [Export("Import Mitre Test Targets", typeof(ICommand))]
    internal class MitreImportImage : ICommand
    {
        private readonly IImportFingerprintFactory _importFingerprintFactory;

        [ImportingConstructor]
        public MitreImportImage(IImportFingerprintFactory importFingerprintFactory)
        {
            _importFingerprintFactory = importFingerprintFactory;
        }

        /// <summary>
        /// Calls the factory again on every read, so CanExecute and Execute each make their own
        /// Create(true) call.
        /// </summary>
        public IImportFingerprint ImportFingerprint
        {
            get { return this._importFingerprintFactory.Create(true); }
        }

        public bool CanExecute(object parameter)
        {
            return this.ImportFingerprint.CanExecute(true);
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
