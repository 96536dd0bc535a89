/*
 * Shows the scanning-error window modally on the UI dispatcher with a single OK button on the
 * cancel side. It blocks until the window closes and returns nothing.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Dialogs;

[Export(typeof(IDialogError))]
public class DialogError : IDialogError
{
    public void Show(FingercyvaTroner scanner, string heading, string message)
    {
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            using ScanningError window = new(scanner, heading, message);
            window.ViewModel.CanCancel = true;
            window.ViewModel.CancelText = Properties.Resources.OK;

            window.ShowDialog();
        });
    }
}
