/*
 * Reports poor capture quality through the scanning-error window with Retry and, once
 * RetryAttempts reaches MaximumRetries, Accept. Each call counts an attempt first. At the limit,
 * imported override dialogs that accept the finger are shown first, and any override that returns
 * null resets the count. ClearQuality passes a finger's quality reset to those same overrides.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Dialogs;

[Export(typeof(IDialogQuality))]
public class DialogQuality : IDialogQuality
{
    private static readonly int MaximumRetries = 3;
    [ImportMany] public IOverrideQualityDialog[] OverrideQualityDialog { get; set; }

    public bool Show(FingercyvaTroner scanner, string heading, string message,
        Efts.Enums.FingerPosition fingerPosition, FingerprintSegment[] segments = null)
    {
        RetryAttempts++;
        if (RetryAttempts >= MaximumRetries)
            foreach (IOverrideQualityDialog overrideQualityDialog in OverrideQualityDialog)
                if (overrideQualityDialog.IsValid(fingerPosition))
                {
                    bool? result = overrideQualityDialog.Show(scanner, heading, message, fingerPosition, segments);
                    // A null result zeroes the count and skips the remaining overrides, so the
                    // window below offers only Retry. A non-null result moves on to the next valid
                    // override.
                    if (result == null)
                    {
                        RetryAttempts = 0;
                        break;
                    }
                }

        bool? showResult = false;
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            using ScanningError window = new(scanner, heading, message);
            window.ViewModel.CanCancel = true;
            window.ViewModel.CancelText = Properties.Resources.Retry;
            if (RetryAttempts >= MaximumRetries)
            {
                window.ViewModel.CanAccept = true;
                window.ViewModel.AcceptText = Properties.Resources.Accept;
            }

            showResult = window.ShowDialog();
        });
        return showResult ?? false;
    }

    /// <summary>
    /// Counts across calls regardless of finger. Only a null override result or an outside setter
    /// resets it.
    /// </summary>
    public int RetryAttempts { get; set; }

    public void ClearQuality(Efts.Enums.FingerPosition fingerPosition)
    {
        foreach (IOverrideQualityDialog overrideQualityDialog in OverrideQualityDialog)
            if (overrideQualityDialog.IsValid(fingerPosition))
                overrideQualityDialog.ClearQuality(fingerPosition);
    }
}
