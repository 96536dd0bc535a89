/*
 * Command exported as "Finger Move Next". It is always executable, and it broadcasts a
 * FingerprintMoveNextMessage on the default weak-reference messenger to whichever recipients are
 * registered. It ignores the parameter.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Fingerprint.Messages;

namespace CyvaTro.Fingerprint.Commands
{
    [Export("Finger Move Next", typeof(ICommand))]
    internal class MoveNextFinger : ICommand
    {
        public void Execute(object? parameter)
        {
            WeakReferenceMessenger.Default.Send(new FingerprintMoveNextMessage());
        }

        public bool CanExecute(object? parameter)
        {
            return true;
        }

        public event EventHandler? CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
