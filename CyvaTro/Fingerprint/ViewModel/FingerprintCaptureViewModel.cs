/*
 * Drives a live-scan fingerprint capture page: it creates the scanner host once imports are
 * satisfied, then wires scanner and iterator events in Initialize and steps through finger
 * positions. Each captured image is segmented, fed to the sequence checker, put through angle,
 * handedness, count, quality and sequence checks, trimmed and then stored in the shared EFTS file.
 * The shared state is the EFTS file, the capture iterator and the scanner host. SetUpViewWindow
 * and Initialize must run after OnImportsSatisfied has created the scanner. Dispose detaches the
 * handlers and closes the device only when the settings ask for a disconnect after each finger.
 */
using CyvaTro.Printing.Helpers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Abstract;
using CyvaTro.Extensions;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyvaTro.Efts.Typed;
using CyvaTro.UI.Services;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Fingerprint.Properties;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Models;
using CyvaTro.ImageProcessing.Utilities;

namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(FingerprintCaptureViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintCaptureViewModel : ObservableObject, IPartImportsSatisfiedNotification, IDisposable
{
    [Import]
    private AdministrationSettings AdministrationSettings { get; set; } = null!;

    [Import]
    private ILicenseCheck LicenseCheck { get; set; } = null!;

    [Import]
    private IEventWriter EventWriter { get; set; } = null!;

    [Import]
    private IEftsFileInfo EftsFileInfo { get; set; } = null!;

    [Import]
    private IDialogError DialogError { get; set; } = null!;

    [Import]
    private IDialogOkCancel DialogOkCancel { get; set; } = null!;

    [Import]
    private IDialogQuestion DialogQuestion { get; set; } = null!;

    [Import]
    private IDialogQuality DialogQuality { get; set; } = null!;

    [Import]
    private IDialogAcceptRetry DialogAcceptRetry { get; set; } = null!;
    
    [Import]
    private ISequenceCheckFactory SequenceCheckFactory { get; set; } = null!;

    [Import]
    private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; } = null!;

    [Import]
    private IFingerprintSegmentorFactory SegmentorFactory { get; set; } = null!;

    [Import]
    private IAngleCheckFactory AngleCheckFactory { get; set; } = null!;

    [Import]
    private IQualityFactory QualityFactory { get; set; } = null!;

    [Import]
    private IHandCheckFactory HandCheckFactory { get; set; } = null!;

    [Import]
    protected IPageActivation PageActivation { get; set; } = null!;

    [Import]
    protected ICaptureIterator CaptureIterator { get; set; } = null!;

    [Import]
    protected IMitreTest MitreTest { get; set; } = null!;

    [Import]
    protected ICursor Cursor { get; set; } = null!;

    [Import]
    protected ICurrentUser CurrentUser { get; set; } = null!;
    
    [Import]
    private ITrimFingerprint TrimFingerprint { get; set; } = null!;

    /// <summary>
    /// Created in OnImportsSatisfied; every handler and command below goes through this host.
    /// </summary>
    private FingercyvaTronerWindowHost _scanner = null!;
    /// <summary>
    /// The segmentor and the four checkers below are created in Initialize, so the capture handler
    /// relies on Initialize having finished.
    /// </summary>
    private ISegmentor _segmentor = null!;
    private ISequenceCheck _sequenceCheck = null!;
    private IAngleCheck _angleCheck = null!;
    private IHandCheck _handCheck = null!;
    private IQuality _qualityCheck = null!;


    private bool _isGoBackEnabled;
    public bool IsGoBackEnabled
    {
        get { return _isGoBackEnabled; }
        set { SetProperty(ref _isGoBackEnabled, value); }
    }

    /// <summary>
    /// Runs once the composition container has set every import, so the settings and factories can
    /// be used here. With DisconnectScannerAfterEachFinger set, the scanner's serial number is also
    /// checked against the license. An InvalidOperationException from that path is logged and shown
    /// to the user instead of being rethrown. Because the method is async void, callers cannot
    /// await the license check.
    /// </summary>
    public async void OnImportsSatisfied()
    {
        if (AdministrationSettings.DisconnectScannerAfterEachFinger)
        {
            try
            {
                _scanner = FingercyvaTronerFactory.Create(true) as FingercyvaTronerWindowHost;

                await LicenseCheck.CheckScannerAsync(_scanner!.SerialNo);
            }
            catch (InvalidOperationException exception)
            {
                EventWriter.Write(exception);
                DialogError.Show(null, "Scanning Error Occurred", "Please reconnect the scanner and relaunch the software");
            }
        }
        else
        {
            _scanner = FingercyvaTronerFactory.Create(true) as FingercyvaTronerWindowHost;
        }
    }

    /// <summary>
    /// Attaches the scanner's view to the given WPF decorator. It needs _scanner, so it can only
    /// run after OnImportsSatisfied.
    /// </summary>
    public void SetUpViewWindow(Decorator decorator)
    {
        _scanner!.SetUpViewWindow(decorator);
        _scanner!.SetUpDecorator();
    }

    /// <summary>
    /// Returns at once when the scanner is already enabled, which makes a second call harmless.
    /// Otherwise it subscribes the handlers before starting the device, so no scanner event is
    /// missed.
    /// </summary>
    public void Initialize()
    {
        if (IsScannerEnabled)
            return;

        _scanner!.ImagePreview += ScannerOnImagePreview;
        _scanner.ImageCaptured += ScannerOnFingerprintCaptured;
        _scanner.ImageQuality += ScannerOnImageQuality;
        _scanner.GoBack += ScannerOnGoBack;
        _scanner.CaptureNextFinger += ScannerOnCaptureNextFinger;
        _scanner.PlatenState += ScannerOnPlatenState;
        _scanner.StatusMessage += ScannerStatusMessage;

        Cursor.Wait();
        try
        {
            _scanner.Initialize();

            // The order matters: the capture profile must be set before the iterator and the EFTS
            // fields read CaptureProfile.Value, and the checkers must exist before MoveFirst
            // raises FingerPositionChanged and capture begins.
            InitializeCaptureProfile();
            InitializeCaptureIterator();

            InitializeFingerprintChecks();

            InitializeSequenceCheck();

            InitializeSegmentor();

            InitializeHandControl();

            // Stamps the EFTS record with the profile, record type, resolution, officer and device
            // details for this live-scan session.
            EftsFileInfo.EftsFile.Fingerprints.CaptureProfile = CaptureProfile!.Value;
            EftsFileInfo.EftsFile.Fingerprints.RecordType = CaptureProfile!.Value.GetRecordType();
            EftsFileInfo.EftsFile.Validation.SetResolution(ResolutionUtility.Dpi500);
            EftsFileInfo.EftsFile.Validation.SetDatePrinted(null);
            EftsFileInfo.EftsFile.Validation.SetOfficer(CurrentUser.FullName);
            EftsFileInfo.EftsFile.Validation.SetMakeModelSerialNumber(_scanner.MakeModelSerialNo);
            EftsFileInfo.EftsFile.Validation.SetCaptureDevice(CaptureDevice.LiveScan);

            _scanner.CaptureProfile = CaptureProfile.Value;
            _scanner.Annotations = Annotations;
            _scanner.InitializeWindow();
            _scanner.UpdateSize();
            CaptureIterator.MoveFirst();
            _scanner.StartCapture();

            // Set only when every step succeeded; any exception above leaves the scanner disabled,
            // logs the error, shows it and leaves the page.
            IsScannerEnabled = true;
        }
        catch (System.Security.Cryptography.CryptographicException exception)
        {
            EventWriter.Write(exception);
            DialogError.Show(null, @"Invalid License File", exception.Message);
            ExitCapture();
        }
        catch (InvalidOperationException exception)
        {
            EventWriter.Write(exception);
            DialogError.Show(null, @"Scanner could not be started", exception.Message);
            ExitCapture();
        }
        catch (Exception exception)
        {
            EventWriter.Write(exception);
            DialogError.Show(null, @"Scanner could not be started", exception.Message);
            ExitCapture();
        }
        finally
        {
            Cursor.Arrow();
        }
    }
    
    private void ScannerOnPlatenState(object? sender, PlatenEventArgs eventArgs)
    {
        IsPlatenDirty = eventArgs.IsPlatenDirty;
    }


    private void ScannerStatusMessage(object? sender, StatusMessageEventArgs statusMessage)
    {
        StatusMessage = statusMessage.Text;
    }

    /// <summary>
    /// Keeps a profile that the caller has already set, and falls back to the profile stored with
    /// the EFTS file info.
    /// </summary>
    private void InitializeCaptureProfile()
    {
        if (CaptureProfile.HasValue)
            return;

        CaptureProfile = EftsFileInfo.CaptureProfile;
    }

    /// <summary>
    /// Subscribes FingerPositionChanged before Initialize and MoveFirst so the first position
    /// change reaches the view model. It throws when nothing is left to capture; Initialize catches
    /// that, reports that the scanner could not be started, and exits the page.
    /// </summary>
    private void InitializeCaptureIterator()
    {
        CaptureIterator.IsTwoFingerScanner = _scanner.IsTwoFingerScanner;
        CaptureIterator.FingerPositionChanged += CaptureIteratorOnFingerPositionChanged;
        CaptureIterator.CaptureProfile = CaptureProfile!.Value;
        CaptureIterator.SingleFinger = SingleFinger;
        CaptureIterator.Initialize();
        if (CaptureIterator.AreAllFingersCaptured)
            throw new InvalidOperationException("All of the fingerprints have already been captured");
    }
    private void InitializeSegmentor()
    {
        _segmentor = SegmentorFactory.Create();
    }

    /// <summary>
    /// The loop counts up through the enum from RightThumb to LeftLittle, so it depends on the ten
    /// single fingers being consecutive values. Each finger is marked in the quality display with
    /// its annotation type.
    /// </summary>
    private void InitializeHandControl()
    {
        var annotations = EftsFileInfo.EftsFile.Annotations;
        for (var position = FingerPosition.RightThumb; position <= FingerPosition.LeftLittle; position++)
            FingerprintQuality.SetFingerMissing(position, annotations.GetAmpAnnotationType(position));
    }

    /// <summary>
    /// Sets up the checker that compares new captures with earlier ones. It marks missing fingers
    /// from the annotations, then preloads every image already in the EFTS file, from RightThumb up
    /// to PlainBothThumbs, so that a resumed session can still compare against prints captured
    /// before.
    /// </summary>
    private void InitializeSequenceCheck()
    {
        _sequenceCheck = SequenceCheckFactory.Create();
        _sequenceCheck.SetLiveScanMode();
        // True only when the profile exists and includes PlainBothThumbs; a null profile gives
        // false.
        _sequenceCheck.IsBothThumbs = CaptureProfile?.IsIncluded(FingerPosition.PlainBothThumbs) == true;
        var annotations = EftsFileInfo.EftsFile.Annotations;
        for (var position = FingerPosition.RightThumb; position <= FingerPosition.LeftLittle; position++)
        {
            _sequenceCheck.SetFingerMissing(position, annotations[position]);
        }

        var fingerprints = EftsFileInfo.EftsFile.Fingerprints;
        for (var position = FingerPosition.RightThumb; position <= FingerPosition.PlainBothThumbs; position++)
        {
            if (fingerprints.Exists(position))
            {
                var rawImageData = fingerprints.GetRawImageData(position)!;
                var imageSize = fingerprints.GetImageSize(position)!;
                var imageResolution = fingerprints.GetImageResolution(position)!;
                var segments = fingerprints.GetFingerprintSegments(position)!;
                // A stored image without size or resolution cannot be fed to the checker, so
                // initialization stops with an InvalidOperationException.
                if (imageSize == null || imageResolution == null)
                {
                    throw new InvalidOperationException("The image size or DPI was null");
                }
                _sequenceCheck.SetImage(position, rawImageData, imageSize.Value, imageResolution.Value, segments);
            }
        }
    }
    private void InitializeFingerprintChecks()
    {
        _angleCheck = AngleCheckFactory.Create();
        _handCheck = HandCheckFactory.Create();
        _qualityCheck = QualityFactory.Create();
    }
    /// <summary>
    /// Runs on every move of the iterator. It clears the highlight and quality score of the finger
    /// the scanner was on, and resets the retry counters of both dialogs. It then highlights the
    /// new position with an Unknown score. Go Back is enabled only when the iterator can still move
    /// back.
    /// </summary>
    private void CaptureIteratorOnFingerPositionChanged(object? sender, FingerPositionEventArgs e)
    {
        FingerprintQuality.SetHandSelection(_scanner.FingerPosition, false);
        FingerprintQuality.SetFingerImageQuality(_scanner.FingerPosition, null);

        CurrentFinger = e.Position;
        _scanner.FingerPosition = e.Position;
        DialogQuestion.RetryAttempts = 0;
        DialogQuality.RetryAttempts = 0;

        FingerprintQuality.SetHandSelection(_scanner.FingerPosition, true);
        FingerprintQuality.SetFingerImageQuality(_scanner.FingerPosition, NfiqQualityScore.Unknown);
        IsGoBackEnabled = CaptureIterator.CanMovePrev();
    }

    #region Properties

    private FingerPosition _currentFinger;
    public FingerPosition CurrentFinger
    {
        get { return _currentFinger; }
        // Raising a change for Skip makes bindings read the property again and get a new command,
        // whose CanExecute then looks at the new finger.
        set
        {
            if (_currentFinger == value)
                return;
            SetProperty(ref _currentFinger, value);
            OnPropertyChanged(nameof(CurrentFinger));
            OnPropertyChanged(nameof(Skip));
        }
    }

    /// <summary>
    /// Parsed from the EFTS file's PreferredFinger field; it is null when the field is missing or
    /// does not parse as a FingerPosition.
    /// </summary>
    public FingerPosition? PreferredFinger
    {
        get
        {
            if (!Enum.TryParse(EftsFileInfo.EftsFile["PreferredFinger"]?.ToString(), out FingerPosition preferredFinger))
                return null;
            return preferredFinger;
        }
    }

    public string Consent
    {
        get { return $"({PreferredFinger.GetFingerName()})"; }
    }

    /// <summary>
    /// Under lifted comparison, a null PreferredFinger also counts as not Unknown. So this is true
    /// whenever SingleFinger is BioConsent and no Unknown preference is stored.
    /// </summary>
    public bool IsBioConsent => PreferredFinger != FingerPosition.Unknown && SingleFinger == FingerPosition.BioConsent;

    public FingerPosition? SingleFinger { get; set; }

    public RecordType? RecordType { get; set; }

    public ImpressionType? ImpressionType { get; set; }

    public CaptureProfile? CaptureProfile { get; set; }

    public IAnnotations Annotations => EftsFileInfo.EftsFile.Annotations;

    private int _initializationProgress;

    public int InitializationProgress
    {
        get { return _initializationProgress; }
        set { SetProperty(ref _initializationProgress, value); }
    }

    /// <summary>
    /// Derived from two flags, so both setters below raise a change for it as well.
    /// </summary>
    public bool IsScannerReady => IsScannerEnabled && IsPlatenDirty == false;
    
    private bool _isScannerEnabled;
    public bool IsScannerEnabled
    {
        get { return _isScannerEnabled; }
        set
        {
            SetProperty(ref _isScannerEnabled, value);
            OnPropertyChanged(nameof(IsScannerReady));
        }
    }
    
    private bool _isPlatenDirty;

    public bool IsPlatenDirty
    {
        get { return _isPlatenDirty; }
        set
        {
            SetProperty(ref _isPlatenDirty, value);
            OnPropertyChanged(nameof(IsScannerReady));
        }
    }

    public FingerprintQualityViewModel FingerprintQuality { get; set; } = new();

    private string? _statusMessage;

    /// <summary>
    /// Equal values return early, so nothing is raised or echoed to the console again. A new value
    /// is also written to the console.
    /// </summary>
    public string? StatusMessage
    {
        get => _statusMessage;

        set
        {
            if (_statusMessage == value)
                return;

            SetProperty(ref _statusMessage, value);
            Console.WriteLine(_statusMessage);
        }
    }

    public bool IsManualCapture { get; set; }

    #endregion

    #region Commands

    /// <summary>
    /// Each read builds a new command. It can run only when the current finger is annotated as not
    /// printable. It advances and restarts capture, or, after the last position, closes the page
    /// through the dispatcher.
    /// </summary>
    public ICommand Skip =>
        new RelayCommand(() =>
        {
            if (CaptureIterator.MoveNext())
            {
                _scanner.AbortCapture();
                _scanner.StartCapture();
            }
            else
            {
                DispatcherHelper.RunAsync(() => ClosePage.Execute(null));
            }
        }, () => EftsFileInfo.EftsFile.Annotations.GetAmpAnnotationType(CurrentFinger) == AnnotationType.NotPrintable);

    private void ScannerOnGoBack(object? sender, EventArgs eventArgs) => GoBack.Execute(null);

    /// <summary>
    /// Does nothing at the first position. Otherwise the FingerPositionChanged handler has already
    /// moved the scanner to the earlier finger, and the abort and restart begin a fresh capture
    /// there.
    /// </summary>
    public ICommand GoBack => new RelayCommand(() =>
    {
        if (!CaptureIterator.MovePrev())
        {
            return;
        }

        _scanner.AbortCapture();
        _scanner.StartCapture();
    });

    /// <summary>
    /// Called by the scanner once a capture has been accepted. The sleep blocks the calling thread
    /// for the configured delay before the next finger. When the iterator is exhausted, the page is
    /// saved and closed on the UI dispatcher.
    /// </summary>
    private void ScannerOnCaptureNextFinger(object? sender, EventArgs eventArgs)
    {
        System.Threading.Thread.Sleep(AdministrationSettings.FingerPrintDelay);
        StatusMessage = null;
        if (CaptureIterator.MoveNext())
        {
            _scanner.StartCapture();
        }
        else
        {
            DispatcherHelper.RunAsync(() => ClosePage.Execute(null));
        }
    }


    /// <summary>
    /// Saves the EFTS file before leaving, so captures taken so far persist.
    /// </summary>
    public ICommand ClosePage => new RelayCommand(() =>
    {
        EftsFileInfo.Save();
        ExitCapture();
    });

    protected virtual void ExitCapture() => PageActivation.GoBack();

    #endregion

    #region Event Handlers

    /// <summary>
    /// Scanner events may arrive on another thread, so the image source is set through the UI
    /// dispatcher. A bitmap wins over raw data, and a frame with neither clears the preview.
    /// </summary>
    private void ScannerOnImagePreview(object? sender, FingerprintCaptureEventArgs e)
    {
        if (_scanner.HostImage == null)
            return;
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            if (e.Image != null)
            {
                _scanner.HostImage.Source = e.Image.BitmapToBitmapSource();
            }
            else if (e.RawImageData != null)
            {
                _scanner.HostImage.Source = BitmapImages.GetBitmapSourceFromRaw(e.RawImageData, e.Size);
            }
            else
            {
                _scanner.HostImage.Source = null;
            }
        });
    }

    /// <summary>
    /// Setting args.Cancel to true rejects the capture. A failed check sets it and returns, while a
    /// thrown exception sets it from the user's dialog answer and also returns. Either way nothing
    /// is stored. The sequence checker receives the untrimmed image and segments.
    /// </summary>
    private void ScannerOnFingerprintCaptured(object? sender, FingerprintCaptureEventArgs args)
    {
        FingerprintSegment[] segments;
        try
        {
            segments = _segmentor.SegmentSlap(EftsFileInfo.EftsFile.Annotations, args.CaptureType, args.RawImageData!, args.Size);
            
        }
        catch (Exception e)
        {
            args.Cancel = !DialogOkCancel.Show(_scanner, "Sequence Check Exception", e.Message);
            return;
        }

        try
        {
            _sequenceCheck.SetImage(args.CaptureType, args.RawImageData!, args.Size, args.DotsPerInch, segments);
        }
        catch (Exception e)
        {
            args.Cancel = !DialogOkCancel.Show(_scanner, "Segmentation Exception", e.Message);
            return;
        }

        try
        {
            if (!SequenceCheckIt(args.CaptureType, segments))
            {
                args.Cancel = true;
                return;
            }
        }
        catch (Exception e)
        {
            args.Cancel = !DialogQuestion.Show(_scanner, "Quality Check Exception", e.Message);
            return;
        }
        // Trimming may shrink the image through the ref size. When the size changes, the old
        // segment coordinates no longer fit, so the trimmed image is segmented again.
        var trimmedSize = args.Size;
        var rawImageData = TrimFingerprint.TrimImageData(args.CaptureType, CaptureProfile!.Value, args.RawImageData!, ref trimmedSize, segments);
        if (trimmedSize != args.Size)
        {
            try
            {
                segments = _segmentor.SegmentSlap(EftsFileInfo.EftsFile.Annotations, args.CaptureType, rawImageData, trimmedSize);
                
            }
            catch (Exception e)
            {
                args.Cancel = !DialogOkCancel.Show(_scanner, "Slap Segmentation Exception", e.Message);
                return;
            }
        }

        // Stores the image, then quality and segments only where the profile calls for them. It
        // then raises the change and saves at once, so each accepted finger persists on its own.
        EftsFileInfo.EftsFile.Fingerprints.SetFingerprint(args.CaptureType, rawImageData, trimmedSize);
        if (CaptureProfile!.Value.NeedsQuality())
            EftsFileInfo.EftsFile.Fingerprints.SetFingerprintQuality(args.CaptureType, segments);
        if (CaptureProfile!.Value.NeedsSegmentation(args.CaptureType))
            EftsFileInfo.EftsFile.Fingerprints.SetFingerprintSegments(args.CaptureType, segments);

        EftsFileInfo.EftsFile.Fingerprints.OnChanged(args.CaptureType);
        EftsFileInfo.Save();
        MitreTest.Save(args);
    }

    /// <summary>
    /// Returns false to reject the capture. Four-finger flats first get angle and handedness
    /// checks. All flats then get the digit count and slap quality checks, and flat thumbs also go
    /// to CheckFlats. Rolls get a quality check, then either a slaps-versus-rolls comparison or a
    /// sequence check, depending on CompareSlapsVsRolls.
    /// </summary>
    private bool SequenceCheckIt(FingerPosition fingerPosition, FingerprintSegment[] segments)
    {
        if (fingerPosition.IsFourFingerFlat())
        {
            if (!CheckAngle(fingerPosition))
                return false;
            if (!CheckHandedness(fingerPosition))
                return false;
        }

        if (fingerPosition.IsFlat())
        {
            if (!CheckExpectedFingers(segments, fingerPosition))
                return false;
            if (!CheckSlapQuality(fingerPosition, segments))
                return false;

            if (fingerPosition.IsFlatThumb())
                return CheckFlats(fingerPosition);
        }
        else
        {
            if (!CheckRollQuality(fingerPosition))
                return false;
            if (AdministrationSettings.CompareSlapsVsRolls)
            {
                if (!CheckSlapsVsRolls(fingerPosition))
                    return false;
            }
            else
            {
                if (!CheckSequence(fingerPosition))
                    return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// A passing roll clears the stored quality warning; otherwise the quality dialog decides, with
    /// the preferred finger taking the place of the position when one is set.
    /// </summary>
    private bool CheckRollQuality(FingerPosition fingerPosition)
    {
        if (_qualityCheck.CheckQuality(fingerPosition))
        {
            DialogQuality.ClearQuality(fingerPosition);
            return true;
        }

        return DialogQuality.Show(_scanner, "Roll Quality Issue", Resources.LowQualityFinger, PreferredFinger ?? fingerPosition, null);
    }
    
    /// <summary>
    /// Builds one sentence naming every segment scored Poor. With two poor segments it reads "The
    /// quality of the &lt;first&gt;, &lt;second&gt; was poor.". With none, it clears the warning
    /// and accepts.
    /// </summary>
    private bool CheckSlapQuality(FingerPosition fingerPosition, FingerprintSegment[] segments)
    {
        var sb = new StringBuilder();
        foreach (var t in segments)
        {
            if (t.Quality == NfiqQualityScore.Poor)
            {
                if (sb.Length == 0)
                    sb.Append("The quality of the ");
                else
                    sb.Append(", ");
                sb.Append($"{new FingerPosition?(t.Position).GetFingerName()}");
            }
        }

        if (sb.Length == 0)
        {
            DialogQuality.ClearQuality(fingerPosition);
            return true;
        }

        sb.Append(" was poor.");
        return DialogQuality.Show(_scanner, "Flat Finger Quality Issue", sb.ToString(), PreferredFinger ?? fingerPosition, segments);
    }

    /// <summary>
    /// Only runs when the annotations expect all four digits for this slap; with one finger
    /// annotated as missing, for example, three are expected and the check passes. A failed check
    /// shows the wrong-hand message for the slap given and always rejects.
    /// </summary>
    private bool CheckHandedness(FingerPosition fingerPosition)
    {
        if (Annotations.GetExpectedDigits(fingerPosition) != 4)
            return true;

        if (_handCheck.CheckHandedness(fingerPosition))
            return true;

        switch (fingerPosition)
        {
            case FingerPosition.PlainRightFour:
                DialogError.Show(_scanner, Resources.LeftHandSlapGiven, Resources.RightHandlSlapPlace);
                break;
            case FingerPosition.PlainLeftFour:
                DialogError.Show(_scanner, Resources.RightHandSlapGiven, Resources.LeftHandSlapPlace);
                break;
        }
        return false;
    }


    /// <summary>
    /// For example, with 4 expected, finding 3 asks "Not enough fingers" and finding 5 asks "Too
    /// many fingers". Since equal counts have already returned, the &lt;= branch only handles fewer
    /// fingers than expected. The answer from the dialog becomes the result.
    /// </summary>
    private bool CheckExpectedFingers(FingerprintSegment[] segments, FingerPosition fingerPosition)
    {
        var foundFingers = segments.Length;
        var expectedFingers = EftsFileInfo.EftsFile.Annotations.GetExpectedDigits(fingerPosition);
        if (foundFingers == expectedFingers)
            return true;
        if (foundFingers <= expectedFingers)
            return DialogQuestion.Show(_scanner, "Not enough fingers", $"Expected {expectedFingers}, but only {foundFingers} were found. Please retry capture.");
        return DialogQuestion.Show(_scanner, "Too many fingers", $"Expected {expectedFingers}, but {foundFingers} were found. Please retry capture.");
    }

    /// <summary>
    /// Only left-four slaps below -40 and right-four slaps above 40 prompt the user. A right-four
    /// slap at 45 prompts, a left-four slap at 45 passes, and every other position passes.
    /// </summary>
    private bool CheckAngle(FingerPosition fingerPosition)
    {
        var angle = _angleCheck.CheckAngle(fingerPosition);
        switch (fingerPosition)
        {
            case FingerPosition.PlainLeftFour when angle < -40:
            case FingerPosition.PlainRightFour when angle > 40:
                return DialogQuestion.Show(_scanner, "Angle Too Far", Resources.AngleTooHigh);
        }

        return true;
    }

    /// <summary>
    /// The dialog is shown only when the sequence check fails, thanks to short-circuit evaluation.
    /// </summary>
    private bool CheckSequence(FingerPosition fingerPosition)
    {
        return _sequenceCheck.CheckSequence(fingerPosition) || DialogAcceptRetry.Show(_scanner, "Sequence Check Issue", Resources.SequenceCheckFailed, fingerPosition);
    }


    private bool CheckFlats(FingerPosition fingerPosition)
    {
        switch (fingerPosition)
        {
            case FingerPosition.PlainLeftThumb when !_sequenceCheck.MatchFingers(fingerPosition, FingerPosition.RightThumb):
            case FingerPosition.PlainRightThumb when !_sequenceCheck.MatchFingers(fingerPosition, FingerPosition.LeftThumb):
                return true;
        }
        return DialogAcceptRetry.Show(_scanner, "Sequence Check Issue", Resources.SequenceCheckFailed, fingerPosition);
    }


    /// <summary>
    /// As with CheckSequence, the dialog appears only when the slaps-versus-rolls comparison fails,
    /// and it names the finger in its title.
    /// </summary>
    private bool CheckSlapsVsRolls(FingerPosition fingerPosition)
    {
        return _sequenceCheck.CheckSlapsVsRolls(fingerPosition) || DialogAcceptRetry.Show(_scanner, "Finger does not match " + FingerName.GetFingerName(fingerPosition) + " ", Resources.SequenceMatchVsRolls, fingerPosition);
    }

    /// <summary>
    /// Forwards the live quality score the scanner reports to the quality display for that finger.
    /// </summary>
    private void ScannerOnImageQuality(object? sender, ImageQualityEventArgs imageQualityEventArgs)
    {
        FingerprintQuality.SetFingerImageQuality(imageQualityEventArgs.FingerPosition, imageQualityEventArgs.Quality);
    }


    #endregion

    /// <summary>
    /// Detaches the iterator handler and disposes the sequence checker before the null check,
    /// because either can exist without a scanner. Capture is always aborted. The device is closed
    /// and disposed only when the settings ask for a disconnect after each finger, and otherwise it
    /// stays open for the next page. An InvalidOperationException during teardown is logged, not
    /// rethrown.
    /// </summary>
    public void Dispose()
    {
        CaptureIterator.FingerPositionChanged -= CaptureIteratorOnFingerPositionChanged;
        _sequenceCheck?.Dispose();

        if (_scanner == null)
            return;

        try
        {
            Cursor.Wait();
            _scanner.ImagePreview -= ScannerOnImagePreview;
            _scanner.ImageCaptured -= ScannerOnFingerprintCaptured;
            _scanner.GoBack -= ScannerOnGoBack;
            _scanner.CaptureNextFinger -= ScannerOnCaptureNextFinger;
            _scanner.ImageQuality -= ScannerOnImageQuality;

            _scanner.PlatenState -= ScannerOnPlatenState;

            _scanner.AbortCapture();
            if (AdministrationSettings.DisconnectScannerAfterEachFinger)
            {
                _scanner.CloseAllDevices();
                _scanner.Dispose();
            }
            IsScannerEnabled = false;
        }
        catch (InvalidOperationException exception)
        {
            EventWriter.Write(exception, "Error while disposing the FingerprintCaptureViewModel", System.Diagnostics.EventLogEntryType.Error);
        }
        finally
        {
            Cursor.Arrow();
        }
    }
}
