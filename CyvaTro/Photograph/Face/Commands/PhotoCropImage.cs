/*
 * Command "Photo Crop Image" that broadcasts an empty PhotoCropMessage on the default
 * WeakReferenceMessenger, leaving the crop itself to whichever recipients are registered for that
 * type. It is disabled while the file info reports read-only.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CommunityToolkit.Mvvm.Messaging;
  using CyvaTro.Abstract;
  using CyvaTro.Photograph.Face.Messages;

  [Export("Photo Crop Image", typeof(ICommand))]
  internal class PhotoCropImage : ICommand {
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public PhotoCropImage(IEftsFileInfo eftsFileInfo) {
      _eftsFileInfo = eftsFileInfo;
    }

    public bool CanExecute(object parameter) => !_eftsFileInfo.IsReadOnly;

    public void Execute(object parameter) {
      WeakReferenceMessenger.Default.Send(new PhotoCropMessage());
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
