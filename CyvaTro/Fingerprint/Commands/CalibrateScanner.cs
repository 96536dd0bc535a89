/*
 * Runs scanner calibration as a MEF-exported WPF command that is enabled only while the open EFTS
 * file info is not read-only. Execute creates a scanner through the factory, shows the wait cursor
 * and calibrates. On any exception it closes the scanner's devices, unwraps to the innermost
 * exception, logs it and shows its message. The finally block restores the arrow cursor whether or
 * not calibration threw.
 */
using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Abstract;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Input;

namespace CyvaTro.Fingerprint.Commands;

[Export("Calibrate Scanner", typeof(ICommand))]
internal class CalibrateScanner : ICommand
{
    private readonly IFingercyvaTronerFactory _scannerFactory;
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IEventWriter _eventWriter;
    private readonly IMessageBox _messageBox;
    private readonly ICursor _cursor;

    [ImportingConstructor]
    public CalibrateScanner(IFingercyvaTronerFactory scannerFactory, IEventWriter eventWriter, IMessageBox messageBox, ICursor cursor, IEftsFileInfo eftsFileInfo)
    {
        _scannerFactory = scannerFactory;
        _eventWriter = eventWriter;
        _messageBox = messageBox;
        _cursor = cursor;
        _eftsFileInfo = eftsFileInfo;
    }

    /// <summary>
    /// CanExecuteChanged forwards to CommandManager.RequerySuggested, so WPF re-reads this on its
    /// own requery cycles and the class raises no event of its own.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        return !_eftsFileInfo.IsReadOnly;
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public void Execute(object parameter)
    {
        FingercyvaTroner scanner = _scannerFactory.Create(true);
        try
        {
            _cursor.Wait();
            scanner.Calibrate();
        }
        catch (Exception ex)
        {
            scanner.CloseAllDevices();
            // Walks down the InnerException chain so the log entry and the message box report the
            // root cause rather than a wrapping exception.
            for (; ex.InnerException != null; ex = ex.InnerException) ;

            _eventWriter.Write(ex, "Calibration Error", EventLogEntryType.Error);
            _messageBox.ShowError(ex.Message, ex.GetType().ToString());
        }
        finally
        {
            _cursor.Arrow();
        }
    }
}
