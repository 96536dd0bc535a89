/*
 * Shows the scanning-error window on the UI dispatcher with Retry, adds Accept from the third call
 * onward, and returns true only when ShowDialog returns true.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Dialogs;

[Export(typeof(IDialogQuestion))]
public class DialogQuestion : IDialogQuestion
{
    public bool Show(FingercyvaTroner scanner, string heading, string message)
    {
        bool? result = false;
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            using ScanningError window = new(scanner, heading, message);
            window.ViewModel.CanCancel = true;
            window.ViewModel.CancelText = Properties.Resources.Retry;
            // The count is raised inside the UI callback and never reset here, so every later call
            // also offers Accept unless a caller sets RetryAttempts back.
            if (++RetryAttempts >= 3)
            {
                window.ViewModel.CanAccept = true;
                window.ViewModel.AcceptText = Properties.Resources.Accept;
            }

            result = window.ShowDialog();
        });

        return result ?? false;
    }

    public int RetryAttempts { get; set; }
}
