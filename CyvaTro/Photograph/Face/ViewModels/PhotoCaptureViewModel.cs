/*
 * Shows a live webcam preview and stores one captured frame as the frontal photograph. The
 * importing constructor subscribes to PhotoGrabMessage and starts the camera. Each frame is
 * thinned and rotated per CameraSettings, then previewed, or captured once a grab was requested;
 * snapshot events capture directly. Capture stops the camera, tries a face crop, saves the file
 * and navigates back.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Extensions;
using CyvaTro.Messages;
using CyvaTro.Photograph.Abstract;
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Face.Messages;
using CyvaTro.Photograph.Models;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Services;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Photograph.Face.ViewModels;

[Export(typeof(PhotoCaptureViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PhotoCaptureViewModel : ViewModelBase, IViewModelPage, IDisposable
{
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IWebCam _webCam;
    private readonly CameraSettings _cameraSettings;
    private readonly ICropFace _cropFace;
    private readonly ICommand _goBackCommand;

    private BitmapSource _photograph;
    private string _resolution;

    /// <summary>
    /// Set by PhotoGrabMessage, so the next frame that survives skipping is captured instead of
    /// previewed.
    /// </summary>
    private bool _captureNextImage;
    /// <summary>
    /// Counts frames skipped since the last processed one, and is reset to zero whenever a frame
    /// gets through.
    /// </summary>
    private int _imageSkip;

    /// <summary>
    /// This constructor is intended for design-time usage only, do not use in real code
    /// </summary>
    public PhotoCaptureViewModel()
    {
    }

    [ImportingConstructor]
    public PhotoCaptureViewModel(IEftsFileInfo eftsFileInfo, IWebCameraFactory webCameraFactory, CameraSettings cameraSettings,
        [Import("Go Back")] ICommand goBackCommand, ICropFace cropFace)
    {
        _eftsFileInfo = eftsFileInfo;
        _webCam = webCameraFactory.WebCamera;
        _cameraSettings = cameraSettings;
        _goBackCommand = goBackCommand;
        _cropFace = cropFace;

        // The handler only raises a flag; the capture itself happens on the next processed frame.
        Messenger.Register<PhotoGrabMessage>(this, (a, r) => { _captureNextImage = true; });

        StartCamera();
    }

    public bool ShowControls => _cameraSettings.ShowControls;

    public BitmapSource Photograph
    {
        get => _photograph;
        set
        {
            _photograph = value;
            OnPropertyChanged();
        }
    }

    private void StartCamera()
    {
        _captureNextImage = false;
        _webCam.ImageGrabbed += WebcamOnImageGrabbed;
        _webCam.SnapshotGrabbed += WebCamOnSnapshotGrabbed;
        _webCam.Start(_cameraSettings.PhotoCamera);
        // Yields just "x" when the camera reports no size.
        Resolution = $"{_webCam.Size?.Width}x{_webCam.Size?.Height}";
    }

    public string Resolution
    {
        get => _resolution;
        set
        {
            _resolution = value;
            OnPropertyChanged();
        }
    }

    private void WebcamOnImageGrabbed(object sender, BitmapEventArgs e)
    {
        // With DroppedFrames 2, counts 0 and 1 skip, count 2 passes and resets, so one frame in
        // three is handled; with 0, every frame is handled.
        if (_imageSkip++ < _cameraSettings.DroppedFrames)
        {
            return;
        }

        _imageSkip = 0;

        var bitmap = e.Bitmap;

        if (_cameraSettings.PhotoRotation == Enums.Rotation.Clockwise)
        {
            bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }
        else if (_cameraSettings.PhotoRotation == Enums.Rotation.CounterClockwise)
        {
            bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }

        if (_captureNextImage == true)
        {
            ImageGrabbed(e.Bitmap);
        }
        else
        {
            DispatcherHelper.RunAsync(() => { Photograph = Printing.Helpers.Bitmaps.BitmapToBitmapSource(bitmap); });
        }
    }

    /// <summary>
    /// Snapshot frames are rotated like preview frames but captured at once, with no skipping and
    /// no grab request.
    /// </summary>
    private void WebCamOnSnapshotGrabbed(object sender, BitmapEventArgs e)
    {
        if (_cameraSettings.PhotoRotation == Enums.Rotation.Clockwise)
        {
            e.Bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }
        else if (_cameraSettings.PhotoRotation == Enums.Rotation.CounterClockwise)
        {
            e.Bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }

        ImageGrabbed(e.Bitmap);
    }

    private void ImageGrabbed(Bitmap bitmap)
    {
        // Stopping first unhooks both handlers so no further frames reach this page while the
        // photo is cropped and saved.
        StopCamera();

        var canvas = _cropFace.Find(bitmap);

        // When no face crop is returned, the whole rotated frame is stored.
        SavePhoto(canvas ?? bitmap);
    }

    private void SavePhoto(Image resizedImage)
    {
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = resizedImage;
        _eftsFileInfo.Save();

        // Refresh and navigation are queued only after the file is saved, so listeners read the
        // new image.
        DispatcherHelper.RunAsync(() =>
        {
            Messenger.Send(new RefreshPhotoMessage());
            _goBackCommand.Execute(null);
        });
    }

    private void StopCamera()
    {
        _webCam.ImageGrabbed -= WebcamOnImageGrabbed;
        _webCam.SnapshotGrabbed -= WebCamOnSnapshotGrabbed;
        _webCam.Stop();
    }

    public void OnPageEnter(object parameter = null)
    {
    }

    public void OnPageLeave()
    {
        // Leaving the page unhooks the frame handlers and stops the camera even when nothing was
        // captured.
        StopCamera();
    }

    public void Dispose()
    {
        _webCam?.Dispose();
    }
}
