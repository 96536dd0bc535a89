/*
 * Exports a command under the contract name "Signature Grab" that can always run. Running it
 * broadcasts an empty SignatureGrabMessage through the weak-reference messenger, and
 * CaptureInkViewModel answers that message by saving the drawn ink.
 */
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Efts.Enums;
using CyvaTro.Messages;
using CyvaTro.Signature.Messages;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Signature.Commands
{
    [Export("Signature Grab", typeof(ICommand))]
    class SignatureGrab : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            WeakReferenceMessenger.Default.Send(new SignatureGrabMessage());
        }

        /// <summary>
        /// Forwards to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// input events.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
