/*
 * Imports a photograph chosen in a file dialog as the frontal image of the current file. The image
 * is loaded and passed through ExifRotate. It is reduced to the face via ICropFace when camera
 * settings ask for face detection. The file is then saved, and a RefreshPhotoMessage tells
 * listeners to reload.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Drawing;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CommunityToolkit.Mvvm.Messaging;
  using Microsoft.Win32;
  using CyvaTro.Abstract;
  using CyvaTro.Photograph.Face.Abstract;
  using CyvaTro.Messages;
  using CyvaTro.Models;
  using CyvaTro.Photograph.Abstract;
  using CyvaTro.Photograph.Extensions;
  using CyvaTro.Photograph.Models;

  [Export("Photo Import", typeof(ICommand))]
  internal class PhotoImport : ICommand {
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly ICropFace _cropFace;
    private readonly CameraSettings _cameraSettings;

    [ImportingConstructor]
    public PhotoImport(IEftsFileInfo eftsFileInfo, ICropFace cropFace, CameraSettings cameraSettings) {
      _eftsFileInfo = eftsFileInfo;
      _cropFace = cropFace;
      _cameraSettings = cameraSettings;
    }

    public bool CanExecute(object parameter) => !_eftsFileInfo.IsReadOnly;

    public void Execute(object parameter) {
      var dialog = new OpenFileDialog {Multiselect = false, Title = "Import Photograph", Filter = "Photograph|*.jpg;*.jpeg;*.png;*.bmp|All Files|*.*"};

      // Cancelling or closing the dialog gives a result other than true, so nothing is loaded or
      // saved.
      if (dialog.ShowDialog() != true) return;

      var photo = Image.FromFile(dialog.FileName) as Bitmap;
      photo.ExifRotate();

      if (_cameraSettings.DetectFace)
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = _cropFace.Find(photo);
      else
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = photo;

      // Saving comes before the refresh message, so listeners reload the image that was just
      // stored.
      _eftsFileInfo.Save();

      WeakReferenceMessenger.Default.Send(new RefreshPhotoMessage());
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
