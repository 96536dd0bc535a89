/*
 * Asks an OK/Cancel question through the scanning-error window, which runs modally on the UI
 * dispatcher and is disposed afterwards. It returns true only when ShowDialog returns true.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Dialogs;

[Export(typeof(IDialogOkCancel))]
public class DialogOkCancel : IDialogOkCancel
{
    public bool Show(FingercyvaTroner scanner, string heading, string message)
    {
        bool? result = false;
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            using ScanningError window = new(scanner, heading, message);
            window.ViewModel.CanCancel = true;
            window.ViewModel.CancelText = Properties.Resources.Cancel;
            window.ViewModel.CanAccept = true;
            window.ViewModel.AcceptText = Properties.Resources.OK;
            result = window.ShowDialog();
        });
        // A null dialog result is treated as false, the same as Cancel.
        return result ?? false;
    }
}
