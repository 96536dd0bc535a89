/*
 * Scans a printed photograph on a flatbed scanner and stores it as the frontal image. Execute asks
 * for confirmation with PhotoScanDialog, configures the scanner from the factory, wires its
 * ImageCaptured and Finished events, and awaits the capture. The captured image gets the
 * configured DPI and, optionally, a face crop. It is saved before a RefreshPhotoMessage is sent.
 * Finished and the finally block detach handlers and release the scanner.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CommunityToolkit.Mvvm.Messaging;
  using Extensions;
  using Fingerprint.Abstract;
  using Fingerprint.Models;
  using CyvaTro.Abstract;
  using CyvaTro.Efts.Classes;
  using CyvaTro.Messages;
  using CyvaTro.Models;
  using CyvaTro.Photograph.Abstract;
  using CyvaTro.Photograph.Face.Abstract;
  using CyvaTro.Photograph.Models;
  using CyvaTro.Photograph.Views;
  using CyvaTro.Printing.Concrete;
  using CyvaTro.Printing.Layouts;

  [Export("Photo Scan", typeof(ICommand))]
  internal class PhotoScan : ICommand {
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IFlatbedScannerFactory _flatbedScannerFactory;
    private readonly PhotoScanSettings _photoScanSettings;
    private readonly ICropFace _cropFace;
    private readonly CameraSettings _cameraSettings;

    [ImportingConstructor]
    public PhotoScan(IEftsFileInfo eftsFileInfo, IFlatbedScannerFactory flatbedScannerFactory, PhotoScanSettings photoScanSettings, ICropFace cropFace, CameraSettings cameraSettings) {
      _eftsFileInfo = eftsFileInfo;
      _flatbedScannerFactory = flatbedScannerFactory;
      _photoScanSettings = photoScanSettings;
      _cropFace = cropFace;
      _cameraSettings = cameraSettings;
    }

    /// <summary>
    /// Resolved through the factory's Create on every access.
    /// </summary>
    private IScanBase Scanner => _flatbedScannerFactory.Create();

    public bool CanExecute(object parameter) => !_eftsFileInfo.IsReadOnly;

    public async void Execute(object parameter) {
      var photoScanDialog = new PhotoScanDialog();
      var result = photoScanDialog.ShowDialog();

      if (result != true) return;

      try {
        // Settings and handlers are applied before Initialize and StartCaptureAsync, so the first
        // captured image already reaches Scanner_ImageCaptured.
        Scanner.RelayOnly = true;
        Scanner.CardScanLayout = new CardScanLayout(typeof(PhotographLayout), 500d);
        Scanner.ImageCaptured += Scanner_ImageCaptured;
        Scanner.Finished += ScannerOnFinished;

        Scanner.Initialize();

        await Scanner.StartCaptureAsync();
      }
      finally {
        Scanner.ImageCaptured -= Scanner_ImageCaptured;
        Scanner.Dispose();
      }
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }

    /// <summary>
    /// Handles a captured image: stamps the scanner DPI on both axes, disposes the scanner, then
    /// stores the image, cropped to the face when DetectFace is on.
    /// </summary>
    private void Scanner_ImageCaptured(object sender, FingerprintCaptureEventArgs e) {
      e.Image.SetResolution(_photoScanSettings.ScannerDpi, _photoScanSettings.ScannerDpi);

      Scanner.Dispose();

      // A null CameraSettings counts as face detection switched off.
      if (_cameraSettings?.DetectFace ?? false)
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = _cropFace.Find(e.Image);
      else
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = e.Image;

      _eftsFileInfo.Save();

      WeakReferenceMessenger.Default.Send(new RefreshPhotoMessage());
    }

    /// <summary>
    /// Runs when the scanner finishes. It detaches both handlers, closes the devices, and disposes
    /// the scanner even if closing throws. Any exception from detaching ImageCaptured is swallowed,
    /// so the rest still runs.
    /// </summary>
    private void ScannerOnFinished(object sender, EventArgs eventArgs) {
      try {
        Scanner.ImageCaptured -= Scanner_ImageCaptured;
      }
      catch { }

      Scanner.Finished -= ScannerOnFinished;

      try {
        Scanner.CloseAllDevices();
      }
      finally {
        Scanner.Dispose();
      }
    }
  }
}
