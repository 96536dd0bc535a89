/*
 * Drives a fingerprint summary screen. Initialize loads the capture profile from the shared EFTS
 * file info, and setting that profile recomputes which finger groups the view shows. Clicking a
 * finger selects it and opens a preview, while closing or disposing resets the selection to 0 and
 * hides the preview. Recapture writes the selected finger into the service store's SingleFinger
 * and requests navigation, and Initialize clears that value again on the next entry.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Steps;

[ControlType(typeof(FingerprintSummaryStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintSummaryStepViewModel : ControlViewModel<FingerprintSummaryControlParams, FingerprintSummaryControlState>
{
    private bool _isPlainLeftFourVisible;
    private bool _isLeftRollsVisible;
    private bool _isRightRollsVisible;
    private bool _isSingleThumbsVisible;
    private bool _isBothThumbsVisible;
    private bool _isSlapsOnly;
    private CaptureProfile _captureProfile;
    private bool _showPreview;
    private FingerPosition _selectedFinger;

    private ICommand _fingerClickedCommand;
    private ICommand _recaptureCommand;
    private ICommand _closeCommand;

    [Import] private IAppStore AppStore { get; set; }

    public override void Initialize()
    {
        // Assigning through the property rather than the field runs UpdateProfile, so the
        // visibility flags match the loaded profile.
        CaptureProfile = AppStore.ServiceStore.EftsFileInfo.CaptureProfile.Value;
        // Clears any finger left by RecaptureCommand, so a new visit starts with no single finger
        // marked.
        AppStore.ServiceStore.SingleFinger = null;
    }

    public override void Dispose()
    {
        ShowPreview = false;
        // 0 is the enum's default value, and CloseCommand applies the same reset.
        SelectedFinger = 0;
        base.Dispose();
    }

    public bool IsPassThrough { get; set; } = true;

    public bool IsPlainLeftFourVisible
    {
        get => _isPlainLeftFourVisible;
        set => this.SetProperty(ref _isPlainLeftFourVisible, value);
    }

    public bool IsLeftRollsVisible
    {
        get => _isLeftRollsVisible;
        set => this.SetProperty(ref _isLeftRollsVisible, value);
    }

    public bool IsRightRollsVisible
    {
        get => _isRightRollsVisible;
        set => this.SetProperty(ref _isRightRollsVisible, value);
    }

    public bool IsSingleThumbsVisible
    {
        get => _isSingleThumbsVisible;
        set => this.SetProperty(ref _isSingleThumbsVisible, value);
    }

    public bool IsBothThumbsVisible
    {
        get => _isBothThumbsVisible;
        set => this.SetProperty(ref _isBothThumbsVisible, value);
    }

    public bool IsSlapsOnly
    {
        get => _isSlapsOnly;
        set => this.SetProperty(ref _isSlapsOnly, value);
    }

    public CaptureProfile CaptureProfile
    {
        get => _captureProfile;
        set
        {
            this.SetProperty(ref _captureProfile, value);
            // Runs on every assignment, even when the value is unchanged.
            this.UpdateProfile();
        }
    }

    /// <summary>
    /// Each flag tests one representative position of its group against the profile. For example, a
    /// profile with PlainLeftFour and PlainBothThumbs but neither LeftIndex nor RightIndex shows
    /// those two groups and sets IsSlapsOnly.
    /// </summary>
    public void UpdateProfile()
    {
        this.IsPlainLeftFourVisible = CaptureProfile.IsIncluded(FingerPosition.PlainLeftFour);
        this.IsLeftRollsVisible = CaptureProfile.IsIncluded(FingerPosition.LeftIndex);
        this.IsRightRollsVisible = CaptureProfile.IsIncluded(FingerPosition.RightIndex);
        this.IsSingleThumbsVisible = CaptureProfile.IsIncluded(FingerPosition.PlainRightThumb);
        this.IsBothThumbsVisible = CaptureProfile.IsIncluded(FingerPosition.PlainBothThumbs);
        // Derived last, from the two roll flags set just above.
        this.IsSlapsOnly = !this.IsLeftRollsVisible && !this.IsRightRollsVisible;
    }

    public bool ShowPreview
    {
        get => _showPreview;
        set => this.SetProperty(ref _showPreview, value);
    }

    public FingerPosition SelectedFinger
    {
        get => _selectedFinger;
        set => this.SetProperty(ref _selectedFinger, value);
    }

    public ICommand FingerClickedCommand =>
        _fingerClickedCommand ?? (_fingerClickedCommand = new RelayCommand<FingerPosition>(fingerPosition =>
        {
            SelectedFinger = fingerPosition;
            ShowPreview = true;
        }));

    public ICommand RecaptureCommand =>
        _recaptureCommand ?? (_recaptureCommand = new RelayCommand(() =>
        {
            // The chosen finger is handed over through the shared store before navigation is
            // requested.
            AppStore.ServiceStore.SingleFinger = SelectedFinger;
            OnRequestNavigate(new ServiceNavigationEventArgs(false));
        }));

    public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() =>
    {
        SelectedFinger = 0;
        ShowPreview = false;
    }));
}
