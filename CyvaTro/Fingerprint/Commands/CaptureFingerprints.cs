/*
 * Exports a multi-finger capture command that takes a CaptureProfile parameter, with a new
 * instance per import because of the NonShared policy. Once imports are satisfied, it creates a
 * scanner, awaits a license check on its serial number, records whether the scanner can capture,
 * and requeries commands on the UI dispatcher. Execute stores the profile on the file info, starts
 * capture through the service, then broadcasts a FingerprintCaptureMessage.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Commands;

[Export("Capture Fingerprints", typeof(ICommand))]
[PartCreationPolicy(CreationPolicy.NonShared)]
internal class CaptureFingerprints : ICommand, IPartImportsSatisfiedNotification
{
    private bool _canScannerCapture;
    [Import] private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; }
    [Import] private ILicenseCheck LicenseCheck { get; set; }
    [Import] private IEftsFileInfo EftsFileInfo { get; set; }
    [Import] private ICaptureFingerprintsService CaptureFingerprintsService { get; set; }

    /// <summary>
    /// Because this is async void, MEF gets control back at the first await, and CanExecute reads
    /// false until the check completes and the flag is set.
    /// </summary>
    public async void OnImportsSatisfied()
    {
        if (EftsFileInfo.IsReadOnly)
            return;

        FingercyvaTroner fingercyvaTroner = FingercyvaTronerFactory.Create(true);

        await LicenseCheck.CheckScannerAsync(fingercyvaTroner.SerialNo);

        _canScannerCapture = fingercyvaTroner.CanCapture;

        await DispatcherHelper.UIDispatcher.InvokeAsync(CommandManager.InvalidateRequerySuggested, DispatcherPriority.ContextIdle);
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


    public void Execute(object parameter)
    {
        // Any parameter that is not a CaptureProfile, including null, makes the call a no-op.
        if (parameter is not CaptureProfile captureProfile)
            return;
        EftsFileInfo.CaptureProfile = captureProfile;
        CaptureFingerprintsService.Capture(captureProfile);
        WeakReferenceMessenger.Default.Send(new FingerprintCaptureMessage(captureProfile));
    }
}
