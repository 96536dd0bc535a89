/*
 * Exposes the finger that the shared display iterator currently points at, along with its readable
 * name. It answers single-capture and import messages by passing that finger to the capture or
 * import service. The iterator's change event re-raises both properties, and deactivation
 * unregisters the messages and disposes the iterator.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;

namespace CyvaTro.Fingerprint.ViewModel;

[Export, PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintDetailsViewModel
    : ObservableRecipient, IPartImportsSatisfiedNotification, IDisposable
{
    /// <summary>
    /// The handlers read the imported services only when a message arrives, so messages must not be
    /// sent before MEF has filled the imports.
    /// </summary>
    public FingerprintDetailsViewModel()
    {
        Messenger.Register<object, FingerprintCaptureSingleMessage>(this, (_, _) =>
        {
            CaptureFingerprintService.Capture(FingerPosition);
        });
        Messenger.Register<object, FingerprintImportMessage>(this, (_, _) =>
        {
            ImportFingerprintService.Import(FingerPosition);
        });
    }

    [Import]
    private IDisplayIterator DisplayIterator { get; set; }
    [Import]
    private ICaptureFingerprintService CaptureFingerprintService { get; set; }
    [Import]
    private IImportFingerprintService ImportFingerprintService { get; set; }

    /// <summary>
    /// The subscription waits until MEF calls this, because DisplayIterator is null before imports
    /// are satisfied.
    /// </summary>
    public void OnImportsSatisfied()
    {
        DisplayIterator.FingerPositionChanged += DisplayIterator_FingerPositionChanged;
    }
    private void DisplayIterator_FingerPositionChanged(object sender, FingerPositionEventArgs e)
    {
        OnPropertyChanged(nameof(FingerPosition));
        OnPropertyChanged(nameof(Description));
    }

    /// <summary>
    /// This view model keeps no copy of the finger; reads and writes go straight to the iterator,
    /// whose event then raises the notifications.
    /// </summary>
    public FingerPosition FingerPosition
    {
        get => DisplayIterator.FingerPosition;
        set => DisplayIterator.FingerPosition = value;
    }

    public string Description => FingerName.GetFingerName(FingerPosition);

    protected override void OnDeactivated()
    {
        Messenger.Unregister<FingerprintCaptureSingleMessage>(this);
        Messenger.Unregister<FingerprintImportMessage>(this);

        DisplayIterator.Dispose();

        base.OnDeactivated();
    }
    /// <summary>
    /// Dispose only runs deactivation, which unregisters both messages and disposes the iterator.
    /// </summary>
    public void Dispose()
    {
        OnDeactivated();
    }
}
