/*
 * Drives a live-scan fingerprint capture step. It creates a scanner host, wires its preview,
 * capture, quality, platen and navigation events, and walks the finger positions that the capture
 * iterator supplies. Each captured image is segmented, checked, trimmed, re-segmented if trimming
 * changed its size, and written into the EFTS file held in the app store. Initialize needs the
 * scanner that CreateScanner makes after imports. It prepares the profile, iterator and checks,
 * then starts the scanner on the dispatcher. A failed check shows a modal whose result decides
 * whether the capture is rejected, and the step validates once the iterator runs past its last
 * finger.
 */
using Flurl;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Fingerprint.Properties;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Models;
using CyvaTro.UI.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.ViewModel.Steps;

/// <summary>
/// NonShared creation gives each composition its own instance, so the scanner, the checks and the
/// retry counters belong to one step.
/// </summary>
[ControlType(typeof(FingerprintCaptureStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintCaptureStepViewModel : ControlViewModel<FingerprintCaptureControlParams, FingerprintCaptureControlState>, IPartImportsSatisfiedNotification, IDisposable
{
	#region Decorator

	/// <summary>
	/// Host element for the scanner's view window. Initialize and InitializeScanner each replace it
	/// with a new Border.
	/// </summary>
	private Decorator _fingerprintContainer;

	public Decorator FingerprintContainer
	{
		get => _fingerprintContainer;
		set => SetProperty(ref _fingerprintContainer, value);
	}

	#endregion

	#region Imports

	[Import] private AdministrationSettings AdministrationSettings { get; set; }
	[Import] private ILicenseCheck LicenseCheck { get; set; }
	[Import] private IEventWriter EventWriter { get; set; }
	[Import] private IAppStore AppStore { get; set; }
	[Import] private ISequenceCheckFactory SequenceCheckFactory { get; set; }
	[Import] private IAngleCheckFactory AngleCheckFactory { get; set; }
	[Import] private IQualityFactory QualityFactory { get; set; }
	[Import] private IHandCheckFactory HandCheckFactory { get; set; }
	[Import] private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; }
	[Import] private IFingerprintSegmentorFactory SegmentorFactory { get; set; }
	[Import] protected ICaptureIterator CaptureIterator { get; set; }
	[Import] protected IMitreTest MitreTest { get; set; }
	[Import] protected ICursor Cursor { get; set; }
	[Import] private ITrimFingerprint TrimFingerprint { get; set; }
	[Import] protected ICurrentUser CurrentUser { get; set; }
	/// <summary>
	/// Counts roll-quality failures for the current finger. It is reset on Initialize and on every
	/// finger change, and it is compared with MaximumRetries to decide whether Retry is still
	/// offered.
	/// </summary>
	private int RetryAttempts { get; set; }

	#endregion

	#region Imports

	/// <summary>
	/// Runs once MEF has set the imports, so the factories and settings that CreateScanner reads
	/// are available.
	/// </summary>
	public async void OnImportsSatisfied()
	{
		CreateScanner();
	}

	/// <summary>
	/// When DisconnectScannerAfterEachFinger is on, the new scanner's serial number is also checked
	/// against the license. An InvalidOperationException from that path is logged and shown in a
	/// modal instead of propagating. When the setting is off, the scanner is created without the
	/// license check.
	/// </summary>
	public async void CreateScanner()
	{
		if (AdministrationSettings.DisconnectScannerAfterEachFinger)
		{
			try
			{
				_scanner = FingercyvaTronerFactory.Create(true) as FingercyvaTronerWindowHost;
				await LicenseCheck.CheckScannerAsync(_scanner!.SerialNo);
			}
			catch (InvalidOperationException ex)
			{
				EventWriter.Write(ex);
				AppNavigationService.ShowModal("MessageModalViewModel", "Scanning Error Occurred", null, null);
			}
		}
		else
		{
			_scanner = FingercyvaTronerFactory.Create(true) as FingercyvaTronerWindowHost;
		}
	}

	#endregion

	#region Fingerprint Scanner

	/// <summary>
	/// Null until CreateScanner runs. Most members dereference it with the null-forgiving operator,
	/// so they rely on the scanner having been created first.
	/// </summary>
	private FingercyvaTronerWindowHost? _scanner;
	/// <summary>
	/// Assigned by the Initialize* methods that Initialize calls; null! only silences nullability
	/// until then.
	/// </summary>
	private ISegmentor _segmentor = null!;
	private ISequenceCheck _sequenceCheck = null!;
	private IAngleCheck _angleCheck = null!;
	private IHandCheck _handCheck = null!;
	private IQuality _qualityCheck = null!;
	/// <summary>
	/// Caps both the roll-quality retries that are offered and the silent retries that Next makes
	/// before asking the user.
	/// </summary>
	private int MaximumRetries { get; set; } = 3;

	/// <summary>
	/// Read through the app store on each access, so it always reflects the EFTS file that is
	/// current at that moment.
	/// </summary>
	public IAnnotations Annotations => AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations;

	public FingerprintQualityViewModel FingerprintQuality { get; set; } =
		new FingerprintQualityViewModel();

	/// <summary>
	/// When the view is scaled, both scanner axes take ScaleX times 0.93; for example, ScaleX 1.5
	/// gives 1.395 on both. The window is attached to the decorator before the decorator itself is
	/// set up.
	/// </summary>
	public void SetUpViewWindow(Decorator decorator)
	{
		if (IsScaled)
		{
			_scanner!.ScaleX = ScaleX * 0.93;
			_scanner.ScaleY = ScaleX * 0.93;
		}
		
		_scanner!.SetUpViewWindow(decorator);
		_scanner.SetUpDecorator();
	}

	public void InitializeScanner()
	{
		// IsScannerEnabled is set only after a successful start and is cleared by Dispose, so this
		// guard stops the handlers below from being subscribed twice.
		if (IsScannerEnabled) return;

		// Handlers are attached before the device is initialized, so they are in place when
		// capture starts. Dispose detaches them again.
		_scanner!.ImagePreview += ScannerOnImagePreview;
		_scanner.ImageCaptured += ScannerOnFingerprintCaptured;
		_scanner.ImageQuality += ScannerOnImageQuality;
		_scanner.GoBack += ScannerOnGoBack;
		_scanner.CaptureNextFinger += ScannerOnCaptureNextFinger;
		_scanner.PlatenState += ScannerOnPlatenState;
		_scanner.StatusMessage += ScannerStatusMessage;

		try
		{
			// A false result is turned into an exception so that it goes through the restart path
			// in the general catch below.
			if (!_scanner.Initialize())
				throw new Exception("Scanner could not be initialized");

			var decorator = new Border();
			FingerprintContainer = decorator;

			SetUpViewWindow(decorator);

			// Stamps the EFTS file before any finger is captured: the capture profile, its record
			// type, and validation data. The validation data is a 500 dpi resolution, no print
			// date, the current user as officer, the scanner's make, model and serial, and the
			// live-scan device type.
			AppStore.ServiceStore!.EftsFileInfo.EftsFile.Fingerprints.CaptureProfile = AppStore.ServiceStore.EftsFileInfo.CaptureProfile!.Value;
			AppStore.ServiceStore!.EftsFileInfo.EftsFile.Fingerprints.RecordType =
				AppStore.ServiceStore!.EftsFileInfo.CaptureProfile!.Value.GetRecordType();
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Validation.SetResolution(500);
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Validation.SetDatePrinted(null);
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Validation.SetOfficer(CurrentUser.UserName);
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Validation.SetMakeModelSerialNumber(
				_scanner.MakeModelSerialNo);
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Validation.SetCaptureDevice(CaptureDevice.LiveScan);
			_scanner.CaptureProfile = AppStore.ServiceStore!.EftsFileInfo.CaptureProfile!.Value;
			_scanner.Annotations = Annotations;
			_scanner.InitializeWindow();
			_scanner.UpdateSize();
			// The iterator is rewound before capture starts, so capture begins at its first
			// position.
			CaptureIterator.MoveFirst();
			_scanner.StartCapture();
			IsScannerEnabled = true;
		}
		catch (System.Security.Cryptography.CryptographicException e)
		{
			// A license cryptography failure is reported only; the scanner is not restarted.
			EventWriter.Write(e);
			AppNavigationService.ShowModal("Invalid License File");
		}
		catch (Exception e)
		{
			EventWriter.Write(e);
			// _scannerRetry counts restarts. The first three failures restart the scanner
			// silently, because the counter is 0, 1 and 2 when they reach this check. On the
			// fourth failure the counter is reset and the user chooses between Retry and Cancel.
			if (_scannerRetry >= 3)
			{
				_scannerRetry = 0;
				bool? result = AppNavigationService.ShowModal(e.Message,
					new()
					{
						new ModalButton(ModalButtonTypes.Retry, true),
						new ModalButton(ModalButtonTypes.Cancel)
					});
				// Only an explicit false leaves the step; true or null falls through to another
				// restart.
				if (result is false)
				{
					AppNavigationService.NavigateBack();
					return;
				}
			}

			RestartScanner();
		}
	}

	#endregion

	#region Control

	/// <summary>
	/// Called on entry to the step and again from RestartScanner. Everything after the early return
	/// resets state for a fresh capture run.
	/// </summary>
	public override void Initialize()
	{
		// Fingerprints are already captured and no single finger is selected, so the step is shown
		// as done: auto-advance is off, Back is allowed and no scanner is started.
		if ((AppStore.ServiceStore?.FingerprintsCaptured ?? false) && AppStore.ServiceStore?.SingleFinger == null)
		{
			AutoNext = false;
			AllowBack = true;
			return;
		}

		// While capturing, AutoNext is on and Back is disabled. FingerprintsCaptured is cleared,
		// so it becomes true again only when Next runs past the last finger.
		AutoNext = true;
		AllowBack = false;
		AppStore.ServiceStore!.FingerprintsCaptured = false;
		State.Completed = false;
		RetryAttempts = 0;

		var decorator = new Border();
		FingerprintContainer = decorator;

		// SetUpViewWindow dereferences _scanner, so CreateScanner must have run before Initialize.
		SetUpViewWindow(decorator);


		try
		{
			// Order matters: the profile must be set before the iterator reads it, and the
			// iterator must be initialized before it is asked whether every finger is annotated.
			InitializeCaptureProfile();
			InitializeCaptureIterator();
			if (CaptureIterator.AreAllFingersAnnotated)
			{
				// Skip Fingerprint Screen if no fingerprints need to be captures
				OnRequestNavigate(new ServiceNavigationEventArgs(AppStore.ServiceStore.TransitionDirection == TransitionDirection.Next));
				// Returns before the checks and the scanner are set up, so none of them exists for
				// a skipped step.
				return;
			}
			InitializeFingerprintChecks();
			InitializeSequenceCheck();
			InitializeSegmentor();
			InitializeHandControl();
		}
		catch (Exception e)
		{
			// A setup failure is logged and shown, but execution still continues to the scanner
			// start below.
			EventWriter.Write(e);
			AppNavigationService.ShowModal($"There was an error initializing the capture control:\n " + e.Message);
		}

		// The scanner start is queued on the dispatcher rather than run inline, so Initialize
		// returns before the device is initialized.
		DispatcherHelper.RunAsync(() =>
		{
			InitializeScanner();
		});
		
		
	}

	/// <summary>
	/// Passes only after EndCapture has marked the step completed.
	/// </summary>
	public override bool Validate()
	{
		return State.Completed;
	}

	/// <summary>
	/// Detaches the iterator and scanner handlers and aborts capture. The device is closed and
	/// disposed only when DisconnectScannerAfterEachFinger is on; otherwise the host is kept for
	/// reuse. Errors are logged, and IsScannerEnabled is cleared in every case so that
	/// InitializeScanner can subscribe again.
	/// </summary>
	public override void Dispose()
	{
		CaptureIterator.FingerPositionChanged -= CaptureIteratorOnFingerPositionChanged;
		_sequenceCheck?.Dispose();

		// Without a scanner there is nothing more to release.
		if (_scanner == null) return;

		_scanner.ImagePreview -= ScannerOnImagePreview;
		_scanner.ImageCaptured -= ScannerOnFingerprintCaptured;
		_scanner.GoBack -= ScannerOnGoBack;
		_scanner.CaptureNextFinger -= ScannerOnCaptureNextFinger;
		_scanner.ImageQuality -= ScannerOnImageQuality;
		_scanner.PlatenState -= ScannerOnPlatenState;
		try
		{
			_scanner.AbortCapture();
			if (AdministrationSettings.DisconnectScannerAfterEachFinger)
			{
				_scanner.CloseAllDevices();
				_scanner.Dispose();
			}
		}
		catch (Exception ex)
		{
			EventWriter.Write(ex,
				"Error disposing the scanner in FingerprintCaptureViewModel",
				EventLogEntryType.Error);
		}

		IsScannerEnabled = false;
	}

	#endregion

	/// <summary>
	/// Falls back to the default profile only when no profile has been chosen yet.
	/// </summary>
	private void InitializeCaptureProfile()
	{
		if (AppStore.ServiceStore!.EftsFileInfo!.CaptureProfile.HasValue)
			return;

		AppStore.ServiceStore.EftsFileInfo.CaptureProfile = AppStore.ServiceStore.EftsFileInfo.CaptureProfileDefault;
	}

	/// <summary>
	/// Configures the iterator for the scanner type, the profile and any single-finger recapture.
	/// It throws when every finger is already captured, and Initialize shows that error in its
	/// modal.
	/// </summary>
	private void InitializeCaptureIterator()
	{
		CaptureIterator.IsTwoFingerScanner = _scanner!.IsTwoFingerScanner;
		CaptureIterator.FingerPositionChanged += CaptureIteratorOnFingerPositionChanged;
		CaptureIterator.CaptureProfile = AppStore.ServiceStore!.EftsFileInfo.CaptureProfile!.Value;
		CaptureIterator.SingleFinger = AppStore.ServiceStore.SingleFinger;
		CaptureIterator.Initialize();
		if (CaptureIterator.AreAllFingersCaptured)
			throw new Exception("All of the fingerprints have already been captured");
	}

	private void InitializeSegmentor()
	{
		_segmentor = SegmentorFactory.Create();
	}

	/// <summary>
	/// Marks each position from RightThumb to LeftLittle in the quality view with the type from
	/// GetAmpAnnotationType. The loop relies on those enum values being contiguous.
	/// </summary>
	private void InitializeHandControl()
	{
		var annotations = AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations;

		for (var position = FingerPosition.RightThumb; position <= FingerPosition.LeftLittle; position++)
			FingerprintQuality.SetFingerMissing(position, annotations.GetAmpAnnotationType(position));
	}

	/// <summary>
	/// Creates the sequence check in live-scan mode and passes it each finger's annotation. It then
	/// preloads every image already stored for positions RightThumb through PlainBothThumbs, so
	/// later sequence and slaps-versus-rolls checks have those images.
	/// </summary>
	private void InitializeSequenceCheck()
	{
		_sequenceCheck = SequenceCheckFactory.Create();
		_sequenceCheck.Initialize();
		_sequenceCheck.SetLiveScanMode();

		var annotations = AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations;
		for (var position = FingerPosition.RightThumb; position <= FingerPosition.LeftLittle; position++)
			_sequenceCheck.SetFingerMissing(position, annotations[position]);
		
		var fingerprints = AppStore.ServiceStore.EftsFileInfo.EftsFile.Fingerprints;
		for (var position = FingerPosition.RightThumb;
		     position <= FingerPosition.PlainBothThumbs;
		     position++)
			if (fingerprints.Exists(position))
			{
				var imageData = fingerprints.GetRawImageData(position);
				var size = fingerprints.GetImageSize(position);
				var dotsPerInch = fingerprints.GetImageResolution(position);
				// A stored image without a size or resolution cannot be loaded, so setup fails and
				// Initialize reports the error.
				if (size == null || dotsPerInch == null)
					throw new InvalidOperationException("The image size or DPI was null");

				_sequenceCheck.SetImage(position, imageData, size.Value,
					dotsPerInch.Value);
			}
	}

	private void InitializeFingerprintChecks()
	{
		// New angle, hand and quality checkers are created on each Initialize.
		_angleCheck = AngleCheckFactory.Create();
		_handCheck = HandCheckFactory.Create();
		_qualityCheck = QualityFactory.Create();
	}

	#region Scanner Events

	private void ScannerOnPlatenState(object? sender, PlatenEventArgs eventArgs)
	{
		IsPlatenDirty = eventArgs.IsPlatenDirty;
	}
	
	private void ScannerStatusMessage(object? sender, StatusMessageEventArgs statusMessage)
	{
		StatusMessage = statusMessage.Text;
	}
	
	private void CaptureIteratorOnFingerPositionChanged(object? sender, FingerPositionEventArgs e)
	{
		try
		{
			// Must run before _scanner.FingerPosition is updated, because it clears the selection
			// and quality of the previous finger. The new finger then shows Excellent until a
			// quality event arrives.
			FingerprintQuality!.SetHandSelection(_scanner!.FingerPosition, false);
			FingerprintQuality.SetFingerImageQuality(_scanner.FingerPosition, null);
			State.CurrentFinger = e.Position;
			_scanner!.FingerPosition = e.Position;
			RetryAttempts = 0;
			FingerprintQuality.SetHandSelection(_scanner.FingerPosition, true);
			FingerprintQuality.SetFingerImageQuality(_scanner.FingerPosition, NfiqQualityScore.Excellent);
			IsRoll = State.CurrentFinger?.IsRolled() ?? false;
		}
		catch (Exception ex)
		{
			EventWriter.Write(ex);
			AppNavigationService.ShowModal("Error with finger iterator");
		}
	}

	private void ScannerOnGoBack(object? sender, EventArgs eventArgs)
	{
		Back();
	}

	private void ScannerOnCaptureNextFinger(object? sender, EventArgs eventArgs)
	{
		Next();
	}

	#region Image Preview

	/// <summary>
	/// The frame is turned into a bitmap on the dispatcher because HostImage is a UI element.
	/// Frames are dropped when there is no host image or no data.
	/// </summary>
	private void ScannerOnImagePreview(object sender, FingerprintCaptureEventArgs e)
	{
		if (_scanner!.HostImage == null || e.RawImageData == null)
			return;

		DispatcherHelper.RunAsync(() =>
		{
			_scanner!.HostImage!.Source = e.RawImageData.GetBitmapSourceFromRaw(e.Size);
		});
	}

	#endregion

	#region Image Captured

	/// <summary>
	/// Pipeline for a capture: segment, register the image with the sequence check, run
	/// SequenceCheckIt, trim, re-segment if the size changed, store the image and the optional
	/// quality and segments, then pass the args to MitreTest.Save. Setting args.Cancel rejects the
	/// capture. After an error the modal result sets it, and GetValueOrDefault(true) counts a
	/// closed dialog as a cancel.
	/// </summary>
	private void ScannerOnFingerprintCaptured(object? sender, FingerprintCaptureEventArgs args)
	{
		try
		{
			#region Segment image

			FingerprintSegment[] segments;
			try
			{
				segments = _segmentor!.SegmentSlap(AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations, args.CaptureType, args.RawImageData,
					args.Size);
			}
			catch (Exception e)
			{
				args.Cancel = AppNavigationService.ShowModal("Segmentation Exception.\n" + e.Message).GetValueOrDefault(true);
				EventWriter.Write(e);
				return;
			}
						
            #endregion

			#region Sequence Check

			try
			{
				// The image is registered before SequenceCheckIt runs, so the comparisons it
				// triggers include this capture.
				_sequenceCheck.SetImage(args.CaptureType, args.RawImageData, args.Size, args.DotsPerInch, segments);
			}
			catch (Exception e)
			{
				args.Cancel = AppNavigationService.ShowModal("Sequence Check Exception.\n" + e.Message).GetValueOrDefault(true);
				EventWriter.Write(e);
				return;
			}

			try
			{
				// A false result from any check rejects the capture.
				if (!SequenceCheckIt(args.CaptureType, segments))
				{
					args.Cancel = true;
					return;
				}
			}
			catch (Exception e)
			{
				args.Cancel = AppNavigationService.ShowModal("Quality Check Exception.\n" + e.Message).GetValueOrDefault(true);
				EventWriter.Write(e);
				return;
			}

			#endregion

			#region Trim Fingerprint

			var size = args.Size;
			// TrimImageData returns the trimmed data and updates size by ref. If the size differs
			// from args.Size, the segments are recomputed on the trimmed data so that they
			// describe the stored image.
			var rawImageData = TrimFingerprint.TrimImageData(args.CaptureType, AppStore.ServiceStore!.EftsFileInfo.CaptureProfile!.Value, args.RawImageData, ref size, segments);
			if (size != args.Size)
			{
				try
				{
					segments = _segmentor.SegmentSlap(AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations, args.CaptureType, rawImageData, size);
				}
				catch (Exception e)
				{
					args.Cancel = AppNavigationService.ShowModal("Slap Segmentation Exception.\n" + e.Message).GetValueOrDefault(true);
					EventWriter.Write(e);
					return;
				}
			}

			#endregion

			#region Set Files Information

			AppStore.ServiceStore!.EftsFileInfo.EftsFile.Fingerprints.SetFingerprint(args.CaptureType, rawImageData, size);

			// Quality values and segments are written only when the profile asks for them.
			if (AppStore.ServiceStore!.EftsFileInfo.CaptureProfile.Value.NeedsQuality())
				AppStore.ServiceStore.EftsFileInfo.EftsFile.Fingerprints.SetFingerprintQuality(args.CaptureType, segments);
			if (AppStore.ServiceStore!.EftsFileInfo.CaptureProfile.Value.NeedsSegmentation(args.CaptureType))
				AppStore.ServiceStore!.EftsFileInfo.EftsFile.Fingerprints.SetFingerprintSegments(args.CaptureType, segments);

			// OnChanged is raised only after all data for the position has been set.
			AppStore.ServiceStore!.EftsFileInfo!.EftsFile.Fingerprints.OnChanged(args.CaptureType);

			#endregion

			#region Save images for Mitre test

			MitreTest.Save(args);

			#endregion
		}
		catch (Exception e)
		{
			args.Cancel = AppNavigationService.ShowModal("Error scanning print.\n" + e.Message).GetValueOrDefault(true);
			EventWriter.Write(e);
		}
	}

	/// <summary>
	/// Returns false to reject the capture, and the first failing check stops the rest. Four-finger
	/// flats also get angle and handedness checks. Every flat gets a finger count and a per-segment
	/// quality check, and flat thumbs also get a sequence check. Any other position is treated as a
	/// roll: its quality is checked, then it is compared with the slaps if CompareSlapsVsRolls is
	/// on, or sequence-checked if it is off.
	/// </summary>
	private bool SequenceCheckIt(FingerPosition fingerPosition, FingerprintSegment[] segments)
	{
		if (fingerPosition.IsFourFingerFlat())
		{
			if (!CheckAngle(fingerPosition)) return false;
			if (!CheckHandedness(fingerPosition)) return false;
		}

		if (fingerPosition.IsFlat())
		{
			if (!CheckExpectedFingers(segments, fingerPosition)) return false;
			if (!CheckSlapQuality(fingerPosition, segments)) return false;

			if (fingerPosition.IsFlatThumb() && !CheckSequence(fingerPosition)) return false;
			
		}
		else
		{
			if (!CheckRollQuality(fingerPosition)) return false;

			if (AdministrationSettings.CompareSlapsVsRolls)
			{
				if (!CheckSlapsVsRolls(fingerPosition)) return false;
			}
			else
			{
				if (!CheckSequence(fingerPosition)) return false;
			}
		}

		return true;
	}

	private bool CheckRollQuality(FingerPosition fingerPosition)
	{
		if (_qualityCheck.CheckQuality(fingerPosition))
			return true;
		// Incremented before the dialog opens, so GetQualityDialogButtons already counts this
		// failure. A closed dialog yields false and rejects the capture.
		RetryAttempts++;
		return AppNavigationService
			.ShowModal("Roll Quality Issue.\n" + Resources.LowQualityFinger, GetQualityDialogButtons())
			.GetValueOrDefault();
	}

	/// <summary>
	/// Builds one message that names every segment of Poor quality; two poor fingers, for example,
	/// give "The quality of the X, Y was poor.". With no poor segment the check passes. Slap
	/// failures do not increase RetryAttempts.
	/// </summary>
	private bool CheckSlapQuality(FingerPosition fingerPosition, FingerprintSegment[] segments)
	{
		var message = new StringBuilder();
		foreach (var segment in segments)
		{
			if (segment.Quality == NfiqQualityScore.Poor)
			{
				if (message.Length == 0) message.Append("The quality of the ");
				else message.Append(", ");
				message.Append($"{FingerName.GetFingerName(segment.Position)}");
			}
		}

		if (message.Length == 0)
			return true;
		message.Append(" was poor.");
		return AppNavigationService
			.ShowModal($"Flat Finger Quality Issue.\n{message}", GetQualityDialogButtons())
			.GetValueOrDefault();
	}

	private bool CheckHandedness(FingerPosition fingerPosition)
	{
		// Handedness is checked only when four digits are expected, so a slap annotated with fewer
		// digits passes. Both hands get the same message.
		if (Annotations.GetExpectedDigits(fingerPosition) != 4) return true;
		if (_handCheck.CheckHandedness(fingerPosition)) return true;

		switch (fingerPosition)
		{
			case FingerPosition.PlainLeftFour:
				AppNavigationService.ShowModal($"Incorrect hand detected." +
				                               "Please scan the finger(s) specified.");
				break;
			case FingerPosition.PlainRightFour:
				AppNavigationService.ShowModal($"Incorrect hand detected." +
				                               "Please scan the finger(s) specified.");
				break;
		}
		return false;
	}

	/// <summary>
	/// Compares the segment count with the digits the annotations expect; for example, 3 found for
	/// 4 expected shows "Not enough fingers". Both kinds of mismatch offer Retry or Accept, and a
	/// null result counts as false.
	/// </summary>
	private bool CheckExpectedFingers(FingerprintSegment[] segments, FingerPosition fingerPosition)
	{
		var found = segments.Length;
		var expected = AppStore.ServiceStore!.EftsFileInfo.EftsFile.Annotations.GetExpectedDigits(fingerPosition);
		if (found == expected)
			return true;
		if (found > expected)
			return AppNavigationService.ShowModal($"Too many fingers.\nExpected {expected}, but {found} were found",
				new List<ModalButtonTypes>()
				{
					ModalButtonTypes.Retry,
					ModalButtonTypes.Accept
				}).GetValueOrDefault();

		return AppNavigationService.ShowModal($"Not enough fingers.\nExpected {expected}, but {found} were found",
			new List<ModalButtonTypes>()
			{
				ModalButtonTypes.Retry,
				ModalButtonTypes.Accept
			}).GetValueOrDefault();
	}

	/// <summary>
	/// Right-hand slaps are limited only above 40 and left-hand slaps only below -40. An angle of
	/// 45 on PlainRightFour prompts, 45 on PlainLeftFour passes, and exactly 40 passes. Any other
	/// position passes.
	/// </summary>
	private bool CheckAngle(FingerPosition fingerPosition)
	{
		var angle = _angleCheck.CheckAngle(fingerPosition);
		switch (fingerPosition)
		{
			case FingerPosition.PlainRightFour:
				if (angle > 40)
					return AppNavigationService.ShowModal("Angle Too Far. " + Resources.AngleTooHigh
						, new List<ModalButtonTypes>()
						{
							ModalButtonTypes.Retry, ModalButtonTypes.Accept
						}).GetValueOrDefault();
				break;
			case FingerPosition.PlainLeftFour:
				if (angle < -40)
					return AppNavigationService.ShowModal("Angle Too Far. " + Resources.AngleTooHigh
						, new List<ModalButtonTypes>()
						{
							ModalButtonTypes.Retry, ModalButtonTypes.Accept
						}).GetValueOrDefault();
				break;
		}

		return true;
	}

	/// <summary>
	/// Passes at once when the sequence check agrees; otherwise the modal result decides, and null
	/// counts as false.
	/// </summary>
	private bool CheckSequence(FingerPosition fingerPosition)
	{
		if (_sequenceCheck.CheckSequence(fingerPosition))
			return true;
		return AppNavigationService
			.ShowModal("Sequence Check Issue. " + Resources.SequenceCheckFailed
				, new List<ModalButtonTypes>()
				{
					ModalButtonTypes.Retry, ModalButtonTypes.Accept
				}).GetValueOrDefault();
	}
	/// <summary>
	/// Used for rolls instead of CheckSequence when CompareSlapsVsRolls is set; the message names
	/// the expected finger.
	/// </summary>
	private bool CheckSlapsVsRolls(FingerPosition fingerPosition)
	{
		if (_sequenceCheck.CheckSlapsVsRolls(fingerPosition))
			return true;
		return AppNavigationService
			.ShowModal($"Finger does not match {FingerName.GetFingerName(fingerPosition)}.\n" + Resources.SequenceMatchVsRolls
				, new List<ModalButtonTypes>()
				{
					ModalButtonTypes.Retry, ModalButtonTypes.Accept
				}).GetValueOrDefault();
	}
	/// <summary>
	/// Accept is always offered, and Retry only while RetryAttempts is below MaximumRetries. With
	/// the default of 3, only Accept remains after the third roll-quality failure.
	/// </summary>
	private List<ModalButtonTypes> GetQualityDialogButtons()
	{
		var buttons = new List<ModalButtonTypes>() { ModalButtonTypes.Accept };
		if (RetryAttempts < MaximumRetries)
			buttons.Add(ModalButtonTypes.Retry);
		return buttons;
	}

	#endregion

	#region Image Captured

	private void ScannerOnImageQuality(object? sender, ImageQualityEventArgs imageQualityEventArgs)
	{
		// Live quality from the scanner updates the display for that finger.
		FingerprintQuality.SetFingerImageQuality(imageQualityEventArgs.FingerPosition, imageQualityEventArgs.Quality);
	}

	#endregion

	#endregion

	#region Control Specific

	public bool IsScannerEnabled { get => _isScannerEnabled; set => SetProperty(ref _isScannerEnabled, value); }
	public bool IsPlatenDirty { get => _isPlatenDirty; set => SetProperty(ref _isPlatenDirty, value); }
	public string? StatusMessage { get => _statusMessage; set => SetProperty(ref _statusMessage, value);}
	public bool IsRoll { get => _isRoll; set => SetProperty(ref _isRoll, value); }
	public int InitializationProgress { get => _initializationProgress; set => SetProperty(ref _initializationProgress, value); }

	private int _initializationProgress;
	private bool _isScannerEnabled;
	private bool _isPlatenDirty;
	private string? _statusMessage;
	private bool _isRoll;
	/// <summary>
	/// Counts failed Next attempts; it is reset only when the user picks Retry in the error modal.
	/// </summary>
	private int _retries;
	/// <summary>
	/// Restart count that the catch in InitializeScanner compares with 3.
	/// </summary>
	private int _scannerRetry;
	/// <summary>
	/// Set once MoveNext has advanced, so that a retry after a failed StartCapture restarts capture
	/// without advancing the iterator a second time.
	/// </summary>
	private bool _movedToNext;

	private void Back()
	{
		// At the first position nothing happens; otherwise capture is aborted and restarted at the
		// previous finger.
		if (!CaptureIterator.MovePrev()) return;

		_scanner!.AbortCapture();
		_scanner.StartCapture();
	}

	private void Next()
	{
		// Blocks the calling thread for FingerPrintDelay before advancing. When the iterator has
		// no next finger, FingerprintsCaptured is set and the step completes.
		Thread.Sleep(AdministrationSettings!.FingerPrintDelay);
		try
		{
			if (_movedToNext || CaptureIterator.MoveNext())
			{
				_movedToNext = true;
				_scanner!.StartCapture();
				_movedToNext = false;
			}
			else
			{
				AppStore.ServiceStore!.FingerprintsCaptured = true;
				EndCapture();
			}
		}
		catch (Exception e)
		{
			_retries++;
			// With MaximumRetries at 3, the first two failures retry silently (_retries becomes 1,
			// then 2). The third failure opens a Retry/Cancel modal, where a closed dialog counts
			// as Retry.
			if (_retries < MaximumRetries)
			{
				Next();
				return;
			}

			if (AppNavigationService.ShowModal("Error moving to next finger.\n " + e.Message,
				    new List<ModalButtonTypes>(){ModalButtonTypes.Retry, ModalButtonTypes.Cancel})
				.GetValueOrDefault(true))
			{
				_retries = 0;
				Next();
			}
			else
			{
				// On Cancel the flag is cleared, so the next Next call advances the iterator
				// again.
				_movedToNext = false;
			}
		}
	}

	/// <summary>
	/// Counts the restart, tears down through Dispose, waits ScannerRestartDelay, recreates the
	/// scanner, then reruns Initialize, which queues InitializeScanner again.
	/// </summary>
	private void RestartScanner()
	{
		_scannerRetry++;
		Dispose();
		Thread.Sleep(AdministrationSettings.ScannerRestartDelay);
		CreateScanner();

		Initialize();
	}

	private void EndCapture()
	{
		// Clearing the current finger and setting Completed is what lets Validate pass.
		State.CurrentFinger = null;
		State.Completed = true;
	}

	#endregion
}
