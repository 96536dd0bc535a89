/*
 * Exports a single-finger capture command whose Execute only broadcasts a
 * FingerprintCaptureSingleMessage for a registered recipient to act on. Availability is worked out
 * once, after MEF satisfies the imports: a background task asks a newly created scanner whether it
 * can capture, stores the answer, and asks WPF to requery commands on the UI thread.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Commands;

[Export("Finger Capture", typeof(ICommand))]
internal class CaptureFinger : ICommand, IPartImportsSatisfiedNotification
{
    private bool _canScannerCapture;
    [Import] private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; }
    [Import] private IEventWriter EventWriter { get; set; }
    [Import] private IEftsFileInfo EftsFileInfo { get; set; }

    public void Execute(object parameter)
    {
        WeakReferenceMessenger.Default.Send(new FingerprintCaptureSingleMessage());
    }

    public void OnImportsSatisfied()
    {
        // For a read-only file the flag keeps its default of false, so the command stays disabled.
        if (EftsFileInfo.IsReadOnly)
            return;
        Task.Factory.StartNew(() =>
        {
            _canScannerCapture = FingercyvaTronerFactory.Create(true).CanCapture;
            DispatcherHelper.UIDispatcher.Invoke(CommandManager.InvalidateRequerySuggested, DispatcherPriority.ContextIdle);
        }).ContinueWith(t =>
        {
            // Runs only when the task faulted, for example if creating the scanner threw. The flag
            // then stays false and the task's AggregateException is logged.
            EventWriter.Write(t.Exception, "An error occurred while checking if scanner is available",
                EventLogEntryType.Error);
        }, TaskContinuationOptions.OnlyOnFaulted);
    }

    public bool CanExecute(object parameter)
    {
        return _canScannerCapture;
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
