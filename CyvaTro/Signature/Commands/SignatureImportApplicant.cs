/*
 * Exports the "Signature Import Applicant" command, which MEF builds with the open EFTS file info.
 * Running it sends an ImportSignatureMessage for the Subject signature, and SignatureViewModel
 * answers that message by opening a file dialog.
 */
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Messages;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Signature.Commands
{
    [Export("Signature Import Applicant", typeof(ICommand))]
    class SignatureImportApplicant : ICommand
    {
        private readonly IEftsFileInfo _eftsFileInfo;

        [ImportingConstructor]
        public SignatureImportApplicant(IEftsFileInfo eftsFileInfo)
        {
            _eftsFileInfo = eftsFileInfo;
        }

        public bool CanExecute(object parameter)
        {
            // Disabled while the open EFTS file is read-only; WPF re-evaluates this whenever
            // RequerySuggested fires.
            return !_eftsFileInfo.IsReadOnly;
        }

        public void Execute(object parameter)
        {
            // The message carries SignatureType.Subject, and the handler in SignatureViewModel
            // stores the chosen image under Subject.
            WeakReferenceMessenger.Default.Send(new ImportSignatureMessage { SignatureType = SignatureType.Subject });
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
