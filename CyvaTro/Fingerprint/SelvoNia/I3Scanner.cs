/*
 * Runs a live-scan fingerprint device through the SelvoNia library and is exported by MEF as the
 * scanner named "i3". Initialize picks the first device found, subscribes its events and opens it;
 * StartCapture then starts an asynchronous acquisition whose print type comes from the current
 * finger position and capture profile. During a capture, FrameAvailable feeds previews and clears
 * the platen-dirty flag. CaptureEnd stores the final image, and AsyncAcquireComplete turns that
 * stored image into a capture event, then either repeats the capture or moves to the next finger.
 * CloseAllDevices unsubscribes the handlers and disposes the manager, and SetDevice calls it
 * first, so initializing again never attaches handlers twice.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.SelvoNia;
using CyvaTro.Libraries.SelvoNia.Services;

namespace CyvaTro.Fingerprint.SelvoNia;

[Export(typeof(FingercyvaTroner))]
[ExportMetadata("Name", "i3")]
public class I3Scanner : FingercyvaTronerWindowHost
{
    #region Private Functions

    #region Startup

    /// <summary>
    /// Returns false when the manager fails to initialize (the error is logged and shown) or when
    /// it lists no devices. Otherwise it keeps only the first device. The manager is reused through
    /// ??= when an earlier call found no device, because CloseAllDevices disposes nothing while
    /// _device is null.
    /// </summary>
    private bool SetDevice()
    {
        CloseAllDevices();

        try
        {
            _liveScanManager ??= new LiveScanManager();
            _liveScanManager.Initialize(ExceptionVersion.Version3, DeviceStatusVersion.Version1);
            if(!_liveScanManager.Initialized)
                throw new NotInitializedException("The device failed to initialize");
        }
        catch(Exception ex)
        {
            _eventWriter.Write(ex);
            _messageBox.ShowError("Unable to start i3 SDK", "Scanner Initialization Error");
            return false;
        }

        if(!_liveScanManager.Devices.Any())
            return false;

        _device = _liveScanManager.Devices.First();
        return true;
    }

    /// <summary>
    /// Opens the device without subscribing any event handlers, passing false as Open's first
    /// argument where Initialize passes true. IsInitialized takes Open's result.
    /// </summary>
    public override bool PartialInitialize()
    {
        if(!SetDevice())
            return false;

        _device!.Options.KeepLightOn = false;
        return IsInitialized = _device.Open(false, false);
    }

    public override bool Initialize()
    {
        if(!SetDevice())
            return false;

        // Each handler subscribed here is removed in CloseAllDevices, so the two lists must change
        // together.
        _device!.AsyncAcquireComplete += Device_AsyncAcquireComplete;
        _device!.CaptureEnd += Device_CaptureEnd;
        _device!.ClearPlaten += Device_ClearPlaten;
        _device!.FrameAvailable += Device_FrameAvailable;
        _device!.RollRestart += Device_RollRestart;

        _device!.RegisterCallbacks();

        _device!.Options.KeepLightOn = false;
        return IsInitialized = _device.Open(true, false);
    }

    #endregion

    /// <summary>
    /// The type follows from the finger position. Rolled positions give FbiRoll. A four-finger flat
    /// gives Fbi4Slap under the Type14Slaps profile and Fbi1Slap under any other profile. A flat
    /// thumb gives Fbi1Slap, and PlainBothThumbs gives Type14Slap. Any other position falls back to
    /// FbiRoll.
    /// </summary>
    private PrintType PositionToType()
    {
        if(FingerPosition.IsRolled())
            return PrintType.FbiRoll;

        if(FingerPosition.IsFourFingerFlat())
            return CaptureProfile == CaptureProfile.Type14Slaps ? PrintType.Fbi4Slap : PrintType.Fbi1Slap;

        if(FingerPosition.IsFlatThumb())
            return PrintType.Fbi1Slap;

        return FingerPosition is FingerPosition.PlainBothThumbs
            ? PrintType.Type14Slap
            : PrintType.FbiRoll;
    }

    #endregion

    #region Overrides of FingercyvaTroner

    public override void AbortCapture()
    {
        // The flag is set before cancelling so that the cancelled-completion path in
        // Device_AsyncAcquireComplete does not start a new capture.
        _isAborted = true;
        _device?.CancelOperation();
    }

    public override void Calibrate()
    {
        _device?.CalibrateAsync();
    }

    public override void CloseAllDevices()
    {
        // With no device the method returns at once, so IsInitialized and the manager are left as
        // they are.
        if(_device == null)
            return;

        _device!.AsyncAcquireComplete -= Device_AsyncAcquireComplete;
        _device!.CaptureEnd -= Device_CaptureEnd;
        _device!.ClearPlaten -= Device_ClearPlaten;
        _device!.FrameAvailable -= Device_FrameAvailable;
        _device!.RollRestart -= Device_RollRestart;

        IsInitialized = false;
        _liveScanManager?.Dispose();
        _device = null;
        _liveScanManager = null;
    }

    public override void Dispose()
    {
        CloseAllDevices();
        base.Dispose();
    }

    public override bool IsConnected => _device != null && _device?.Status != DeviceStatus.Disconnected;

    public override string Make => _device?.Identification?.Make;
    public override string Model => _device?.Identification?.Model;
    public override string SerialNo => _device?.Identification?.SerialNumber;
    public override string Version => _device?.FileInformation()?.LiveScanApiVersion;

    public override string GetLicenseKey()
    {
        // The device serial number serves as the license key, and it is null while no device is
        // set.
        return SerialNo;
    }

    public override void SetUpDecorator()
    {
        Decorator.Child = new System.Windows.Controls.Image();
    }

    public override void StartCapture()
    {
        // Requires a successful SetDevice, since _device is null otherwise. Clearing the abort
        // flag lets completion handlers restart the capture again.
        _isAborted = false;
        _device!.AcquireAsync(PositionToType(), false);
    }

    #endregion

    #region Dependencies

    private readonly IEventWriter _eventWriter;
    private readonly IMessageBox _messageBox;
    private LiveScanManager _liveScanManager;
    private LiveScanDevice _device;
    /// <summary>
    /// Written by Device_CaptureEnd and read, then cleared, by Device_AsyncAcquireComplete. It
    /// carries the final image between the two events.
    /// </summary>
    private CaptureEndEventArgs _captureEndEventArgs;
    private bool _isPlatenDirty;
    private bool _isAborted;

    [ImportingConstructor]
    public I3Scanner(IEventWriter eventWriter, IMessageBox messageBox)
    {
        _eventWriter = eventWriter;
        _messageBox = messageBox;
        ErrorMessages = new ErrorMessages();
    }

    #endregion

    #region Device Overrides

    /// <summary>
    /// The checks run in order. A cancellation restarts the capture unless AbortCapture caused it.
    /// An exception that CheckForError returns false for restarts the capture, while true lets the
    /// image check proceed. A missing stored image also restarts the capture.
    /// </summary>
    private void Device_AsyncAcquireComplete(object sender, AsyncAcquireCompleteEventArgs e)
    {
        if(e.Canceled)
        {
            OnStatusMessage("The capture was canceled");
            if(!_isAborted)
                StartCapture();
            return;
        }

        if(e.Exception != null && !CheckForError(e.Exception))
        {
            StartCapture();
            return;
        }

        if(_captureEndEventArgs?.Image == null)
        {
            OnStatusMessage("No image received");
            StartCapture();
            return;
        }

        var args = new FingerprintCaptureEventArgs
                   {
                       CaptureType = FingerPosition,
                       RawImageData = Bitmaps.GetGrayscaleRawFromBitmap(_captureEndEventArgs.Image as Bitmap),
                       Size = _captureEndEventArgs.ImageSize,
                       Image = _captureEndEventArgs.Image as Bitmap,
                       DotsPerInch = _captureEndEventArgs.Resolution
                   };

        OnImageCaptured(args);
        // Cleared so that a later completion without a new CaptureEnd reports "No image received"
        // and does not reuse this image.
        _captureEndEventArgs = null;

        // A subscriber to the captured image can set Cancel to reject it, which repeats the
        // capture for the same finger.
        if(args.Cancel)
            StartCapture();
        else
            OnCaptureNextFinger();
    }

    private void Device_CaptureEnd(object sender, CaptureEndEventArgs e)
    {
        // Keeps the image alive after this handler returns so the completion handler can still
        // read it.
        e.DisposeImage = false;
        _captureEndEventArgs = e;
    }

    private void Device_ClearPlaten(object sender, ClearPlatenEventArgs e)
    {
        e.Cancel = false;
        _isPlatenDirty = true;
        // The dirty state is raised here and cleared by the next frame that carries an image in
        // Device_FrameAvailable.
        OnPlatenState(_isPlatenDirty);
    }

    private void Device_FrameAvailable(object sender, FrameAvailableEventArgs e)
    {
        e.DisposeImage = false;

        if(e.Image == null)
            return;

        var args = new FingerprintCaptureEventArgs
                   {
                       CaptureType = FingerPosition,
                       Size = e.ImageSize,
                       Image = e.Image as Bitmap,
                       DotsPerInch = e.Resolution,
                       RawImageData = Bitmaps.GetGrayscaleRawFromBitmap(e.Image as Bitmap)
                   };

        OnImagePreview(args);

        // A clean platen is reported only on the first frame after a dirty one, not on every
        // preview frame.
        if(!_isPlatenDirty)
            return;

        _isPlatenDirty = false;
        OnPlatenState(_isPlatenDirty);
    }

    private void Device_RollRestart(object sender, RollRestartEventArgs e)
    {
        string message;

        // Turns the restart reason into a message for the user. For Position, the wording depends
        // on whether the device options require rolling in one direction.
        switch(e.RestartType)
        {
            case RollRestartType.BackwardsMovement:
                message = "Backwards movement was detected before enough data was captured.";
                break;
            case RollRestartType.UnevenPressure:
                message = "The roll was done with uneven pressure.";
                break;
            case RollRestartType.Jumped:
                message = "The finger jumped.";
                break;
            case RollRestartType.Position:
                message = _device.Options.RollOneWay
                    ? "There is not enough space left to roll.  Please restart the roll from an edge of the capture area."
                    : "There is not enough space left to roll.  Please restart the roll with the finger centered horizontally on the platen.";
                break;
            case RollRestartType.SmearOrTwist:
                message = "The finger was smeared or twisted.";
                break;
            case RollRestartType.TooFast:
                message = "The roll was done too quickly.";
                break;
            default:
                message = "Unknown Error.";
                break;
        }

        // The message goes out through CheckForError, and its return value is ignored here.
        CheckForError(new Exception(message));
    }

    #endregion
}
