/*
 * Exports an always-enabled single-finger import command that does no work itself. Execute sends a
 * FingerprintImportMessage through the weak-reference messenger and leaves the import to whichever
 * recipient is registered for it.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Messages;

namespace CyvaTro.Fingerprint.Commands;

[Export("Finger Import", typeof(ICommand))]
internal class ImportFinger : ICommand
{
    public void Execute(object parameter)
    {
        WeakReferenceMessenger.Default.Send(new FingerprintImportMessage());
    }

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
