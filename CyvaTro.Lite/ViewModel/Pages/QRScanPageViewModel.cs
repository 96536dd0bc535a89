/*
 * Reads a registration code from a QR code seen by the document camera. Initialize starts the
 * camera at the document video and snapshot sizes and subscribes to its frames. Each frame handler
 * skips frames as configured, rotates the image, tries to decode a QR code and shows the frame. A
 * decoded code is stored in the app store, the camera stops, and the page navigates to
 * registration authentication; Dispose also stops the camera.
 */
using CyvaTro.Printing.Helpers;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Extensions;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Modals;
using CyvaTro.Lite.Services;
using CyvaTro.Photograph.Abstract;
using CyvaTro.Photograph.Enums;
using Rotation = CyvaTro.Photograph.Enums.Rotation;
using CyvaTro.Photograph.Models;
using CyvaTro.UI.Services;
using ZXing.Windows.Compatibility;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(QRScanPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class QRScanPageViewModel : PageViewModel
    {
        private readonly IWebCam _webCam;
        private readonly CameraSettings _cameraSettings;
        private BitmapSource _imageSource;
        private ICommand _codeClickedCommand;
        private int _imageSkip;

        [Import] private IAppStore AppStore { get; set; }

        public QRScanPageViewModel() { }

        [ImportingConstructor]
        public QRScanPageViewModel(IWebCameraFactory webCameraFactory, CameraSettings cameraSettings)
        {
            _webCam = webCameraFactory.WebCamera;
            _cameraSettings = cameraSettings;
        }

        public override void Initialize() => StartCamera();

        public override void Dispose() {
            StopCamera();

            base.Cleanup();
        }

        public BitmapSource ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }

        public ICommand CodeClickedCommand => _codeClickedCommand ?? (_codeClickedCommand = new RelayCommand(() =>
        {
            AppNavigationService.Navigate(nameof(RegistrationCodePageViewModel));
        }));

        public void OnRegistrationCodeModalReturn(object result)
        {
            // Only a RegistrationCodeModalViewModel result leads on; any other result, including
            // null, is ignored.
            if (!(result is RegistrationCodeModalViewModel))
            {
                return;
            }

            AppNavigationService.Navigate(nameof(RegistrationAuthenticationPageViewModel));
        }

        public void StartCamera()
        {
            // Clears the last frame so that no stale image shows before new frames arrive.
            ImageSource = null;
            _webCam.VideoResolution = _cameraSettings.DocumentVideoSize;
            _webCam.SnapshotResolution = _cameraSettings.DocumentSnapshotSize;
            _webCam.ImageGrabbed += WebcamOnImageGrabbed;
            _webCam.Start(_cameraSettings.DocumentCamera);
        }

        private void WebcamOnImageGrabbed(object sender, CyvaTro.Concrete.BitmapEventArgs e)
        {
            // With DroppedFrames set to 2, counter values 0 and 1 are skipped and the third frame
            // is processed before the counter resets, so one frame in three is used.
            if (_imageSkip++ < _cameraSettings.DroppedFrames) return;

            _imageSkip = 0;

            // bitmap and e.Bitmap are the same object, so the rotation below also applies to the
            // image passed to FindQRCode.
            var bitmap = e.Bitmap;

            if (_cameraSettings.DocumentRotation == Rotation.Clockwise) bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
            else if (_cameraSettings.DocumentRotation == Rotation.CounterClockwise) bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);

            FindQRCode(e.Bitmap);

            // The image property is set through DispatcherHelper rather than directly from the
            // frame event.
            DispatcherHelper.RunAsync(() => { ImageSource = bitmap.BitmapToBitmapSource(); });
        }

        private void FindQRCode(Bitmap bitmap)
        {
            var reader = new BarcodeReader();
            var result = reader.Decode(bitmap);

            if (result != null)
            {
                // The decoded text is taken as the registration code as it is, and stopping the
                // camera detaches the frame handler so later frames stop arriving.
                AppStore.RegistrationCode = result.Text;
                StopCamera();
                DispatcherHelper.RunAsync(() => { AppNavigationService.Navigate(nameof(RegistrationAuthenticationPageViewModel)); });
            }
        }

        private void StopCamera()
        {
            ImageSource = null;
            // Unsubscribing first stops frames from reaching the handler; any exception from Stop
            // is ignored, so Dispose and the post-scan navigation still proceed.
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
}
