/*
 * Captures a frontal photograph from a webcam into the shared EFTS file. If the file already holds
 * a frontal image, that image is shown with a reset option. Otherwise the camera starts, and each
 * processed frame is analyzed for a face message, rotated per settings and shown as a preview.
 * PhotoGrabCommand runs a three-second countdown that arms a flag, and the next processed frame is
 * cropped to the face, shown and saved, which marks the state captured for Validate.
 */
using CyvaTro.Printing.Helpers;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Concrete;
using CyvaTro.Extensions;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Photograph.Abstract;
using CyvaTro.Photograph.Concrete;
using CyvaTro.Photograph.Enums;
using Rotation = CyvaTro.Photograph.Enums.Rotation;
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Models;
using CyvaTro.UI.Services;
using System;
using System.Windows.Threading;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace CyvaTro.Lite.ViewModel.Steps;

[ControlType(typeof(PhotographStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PhotographStepViewModel : ControlViewModel<PhotographControlParams, PhotographControlState>
{
    private readonly IWebCam _webCam;
    private readonly IDetectFace _detectFace;
    private readonly IAppStore _appStore;
    private readonly ICropFace _cropFace;
    private readonly CameraSettings _cameraSettings;

    private int _imageSkip;
    private readonly int _countdownTime = 3;
    /// <summary>
    /// Set by the countdown timer and read in the frame handler, which then captures the frame
    /// instead of previewing it.
    /// </summary>
    private bool _captureNextImage;

    private BitmapSource _imageSource;
    private bool _showReset;
    private bool _showCountdown;
    private int _countdown;
    private string _faceMessage;
    private bool _showFaceMessage = true;

    private ICommand _photoGrabCommand;
    private ICommand _resetCommand;

    public BitmapSource ImageSource
    {
        get { return _imageSource; }
        set { SetProperty(ref _imageSource, value); }
    }

    public bool ShowReset
    {
        get { return _showReset; }
        set { SetProperty(ref _showReset, value); }
    }

    public bool ShowCountdown
    {
        get { return _showCountdown; }
        set { SetProperty(ref _showCountdown, value); }
    }

    public int Countdown
    {
        get { return _countdown; }
        set { SetProperty(ref _countdown, value); }
    }

    public string FaceMessage
    {
        get { return _faceMessage; }
        set { SetProperty(ref _faceMessage, value); }
    }

    public bool ShowFaceMessage
    {
        get { return _showFaceMessage; }
        set { SetProperty(ref _showFaceMessage, value); }
    }

    public ICommand PhotoGrabCommand => _photoGrabCommand ?? (_photoGrabCommand = new RelayCommand(() =>
    {
        ShowCountdown = true;
        Countdown = _countdownTime;

        // The timer ticks every second. Starting from 3, Countdown goes 2, 1, 0, and the third
        // tick, about three seconds in, stops the timer and arms the capture.
        var timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };

        timer.Tick += (o, e) =>
        {
            Countdown--;

            if (Countdown < 1)
            {
                ShowCountdown = false;
                timer.Stop();
                _captureNextImage = true;
            }
        };

        timer.Start();
    }));

    public ICommand ResetCommand => _resetCommand ?? (_resetCommand = new RelayCommand(() =>
    {
        // Clearing PhotoCaptured makes Validate fail until a new photo is saved.
        State.PhotoCaptured = false;
        ShowReset = false;
        _captureNextImage = false;

        StartCamera();
    }));

    public PhotographStepViewModel() { }

    [ImportingConstructor]
    public PhotographStepViewModel(IWebCameraFactory webCameraFactory, IDetectFace detectFace, IAppStore appStore, CameraSettings cameraSettings, ICropFace cropFace)
    {
        _webCam = webCameraFactory.WebCamera;
        _detectFace = detectFace;
        _appStore = appStore;
        _cameraSettings = cameraSettings;
        _cropFace = cropFace;
    }

    public override void Initialize()
    {
        // The null-conditional chain yields null when any link is missing, which sends the flow to
        // StartCamera.
        ImageSource = _appStore.ServiceStore?.EftsFileInfo?.EftsFile?.Photographs?.GetFrontalBitmapImage();

        if (ImageSource != null)
        {
            ShowReset = true;
        }
        else
        {
            StartCamera();
        }
    }

    public override bool Validate()
    {
        return State.PhotoCaptured;
    }

    public override void Dispose()
    {
        StopCamera();

        base.Dispose();
    }

    public void StartCamera()
    {
        _captureNextImage = false;

        _webCam.VideoResolution = _cameraSettings.PhotoVideoSize;
        _webCam.SnapshotResolution = _cameraSettings.PhotoSnapshotSize;

        // The handler is subscribed on each start, and StopCamera detaches it, so a Reset after a
        // stop does not add it twice.
        _webCam.ImageGrabbed += WebcamOnImageGrabbed;
        _webCam.Start(_cameraSettings.PhotoCamera);
    }

    private void WebcamOnImageGrabbed(object sender, BitmapEventArgs e)
    {
        // The counter is compared before it is incremented. With DroppedFrames at 2, it reads 0
        // and 1 on two skipped frames and 2 on the third, which is processed and resets it, so one
        // frame in DroppedFrames + 1 is used.
        if (_imageSkip++ < _cameraSettings.DroppedFrames)
        {
            return;
        }

        _imageSkip = 0;

        // The face is analyzed on the frame before the rotation below is applied.
        FaceMessage = _detectFace.Analyze(e.Bitmap);

        var bitmap = e.Bitmap;

        if (_cameraSettings.PhotoRotation == Rotation.Clockwise)
        {
            // RotateFlip changes the bitmap in place, and bitmap refers to e.Bitmap, so the
            // capture path below also receives the rotated frame.
            bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
        }
        else if (_cameraSettings.PhotoRotation == Rotation.CounterClockwise)
        {
            bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
        }

        if (_captureNextImage)
        {
            ImageGrabbed(e.Bitmap);
            return;
        }

        DispatcherHelper.RunAsync(() =>
        {
            ImageSource = bitmap.BitmapToBitmapSource();
        });
    }

    private void ImageGrabbed(Bitmap bitmap)
    {
        // The camera is stopped first so that later frames cannot replace the captured image.
        StopCamera();

        var cropped = _cropFace.Find(bitmap);

        DispatcherHelper.RunAsync(() =>
        {
            ImageSource = cropped.BitmapToBitmapSource();
        });

        // Queued after the cropped image's display update, so with in-order dispatch the save
        // reads the cropped ImageSource.
        SavePhoto();

        ShowReset = true;
    }

    private void SavePhoto()
    {
        DispatcherHelper.RunAsync(() =>
        {
            // Copies the converted image into a new Bitmap as the EFTS frontal image, then marks
            // the step captured.
            _appStore.ServiceStore.EftsFileInfo.EftsFile.Photographs.FrontalImage = new Bitmap(ImageHelpers.ConvertSourceToBitmap(ImageSource));
            State.PhotoCaptured = true;
        });
    }

    private void StopCamera()
    {
        // The handler is detached before stopping so no further frames reach it. Any exception
        // from Stop is ignored, so Dispose still reaches base.Dispose.
        _webCam.ImageGrabbed -= WebcamOnImageGrabbed;

        try
        {
            _webCam.Stop();
        }
        catch (Exception)
        {
        }
    }
}
