/*
 * Keeps the page's capture profile in step with the shared EFTS file info and derives from it
 * which capture groups are visible. The profile is resolved once when imports are satisfied and
 * again on every page entry. It uses the file's chosen profile when one is set and falls back to
 * the default otherwise. Setting the profile re-raises each visibility flag.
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
using CyvaTro.UI.Abstract;

namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(FingerprintSummaryViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintSummaryViewModel
    : ObservableRecipient, IViewModelPage, IPartImportsSatisfiedNotification
{
    [Import]
    private IEftsFileInfo EftsFileInfo { get; set; }
    private CaptureProfile _captureProfile;

    /// <summary>
    /// EftsFileInfo is only available after imports are satisfied, so this is the first point where
    /// the profile can be read.
    /// </summary>
    public void OnImportsSatisfied()
    {
        if (!EftsFileInfo.CaptureProfile.HasValue)
        {
            CaptureProfile = EftsFileInfo.CaptureProfileDefault;
        }
        else
        {
            CaptureProfile = EftsFileInfo.CaptureProfile.Value;
        }
    }

    /// <summary>
    /// The five flags are computed from the profile, so the setter raises them by hand; they fire
    /// even when SetProperty finds the value unchanged.
    /// </summary>
    public CaptureProfile CaptureProfile
    {
        get => _captureProfile;
        set
        {
            SetProperty(ref _captureProfile, value);
            OnPropertyChanged(nameof(IsPlainLeftFourVisible));
            OnPropertyChanged(nameof(IsLeftRollsVisible));
            OnPropertyChanged(nameof(IsRightRollsVisible));
            OnPropertyChanged(nameof(IsSingleThumbsVisible));
            OnPropertyChanged(nameof(IsBothThumbsVisible));
        }
    }

    /// <summary>
    /// Computed on every read; nothing here raises a change for it, so bound views update only when
    /// something else notifies.
    /// </summary>
    public bool AreFingersCaptured => EftsFileInfo.EftsFile.Fingerprints.Any();
    public bool IsPlainLeftFourVisible => CaptureProfile.IsIncluded(FingerPosition.PlainLeftFour);
    public bool IsLeftRollsVisible => CaptureProfile.IsIncluded(FingerPosition.LeftIndex);
    public bool IsRightRollsVisible => CaptureProfile.IsIncluded(FingerPosition.RightIndex);
    public bool IsSingleThumbsVisible => CaptureProfile.IsIncluded(FingerPosition.PlainRightThumb);
    public bool IsBothThumbsVisible => CaptureProfile.IsIncluded(FingerPosition.PlainBothThumbs);

    protected override void OnDeactivated()
    {
        Messenger.Unregister<FingerprintCaptureMessage>(this);

        base.OnDeactivated();
    }


    /// <summary>
    /// Runs again on each entry so a profile stored since construction, for example by
    /// CaptureFingerprintsService before it shows the page, takes effect.
    /// </summary>
    public void OnPageEnter(object parameter = null)
    {
        if (!EftsFileInfo.CaptureProfile.HasValue)
        {
            CaptureProfile = EftsFileInfo.CaptureProfileDefault;
        }
        else
        {
            CaptureProfile = EftsFileInfo.CaptureProfile.Value;
        }
    }

    /// <summary>
    /// Nothing needs undoing when the page is left.
    /// </summary>
    public void OnPageLeave()
    {
    }
}
