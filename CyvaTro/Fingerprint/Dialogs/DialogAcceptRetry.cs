/*
 * Shows the scanning-error window modally on the UI dispatcher with Retry and, after enough
 * attempts on one finger, Accept. It returns true only when ShowDialog returns true. As a MEF
 * export, it keeps RetryAttempts and FingerPosition between calls.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Dialogs;

[Export(typeof(IDialogAcceptRetry))]
public class DialogAcceptRetry : IDialogAcceptRetry
{
    private static readonly int MaximumRetries = 3;
    public int RetryAttempts { get; set; }
    public Efts.Enums.FingerPosition FingerPosition { get; set; }

    public bool Show(FingercyvaTroner scanner, string heading, string message, Efts.Enums.FingerPosition? finger = null)
    {
        // A new non-null finger resets the count. A null finger keeps counting toward the current
        // finger.
        if (FingerPosition != finger && finger != null)
        {
            FingerPosition = (Efts.Enums.FingerPosition)finger;
            RetryAttempts = 0;
        }

        RetryAttempts++;

        bool? result = false;
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            using ScanningError window = new(scanner, heading, message);
            window.ViewModel.CanCancel = true;
            window.ViewModel.CancelText = Properties.Resources.Retry;
            window.ViewModel.CanAccept = false;
            // With MaximumRetries at 3, the first two calls for a finger offer only Retry, and the
            // third call onward also offers Accept.
            if (RetryAttempts >= MaximumRetries)
            {
                window.ViewModel.CanAccept = true;
                window.ViewModel.AcceptText = Properties.Resources.Accept;
            }

            result = window.ShowDialog();
        });
        return result ?? false;
    }
}
