/*
 * Command that opens the "Photo Crop" page, enabled only for a writable file that already holds
 * photographs.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CyvaTro.Abstract;
  using CyvaTro.Models;

  [Export("Photo Crop Page", typeof(ICommand))]
  internal class PhotoCropPage : ICommand {
    private readonly IPageActivation _pageActivation;
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public PhotoCropPage(IEftsFileInfo eftsFileInfo, IPageActivation pageActivation) {
      _eftsFileInfo = eftsFileInfo;
      _pageActivation = pageActivation;
    }

    /// <summary>
    /// When EftsFile is null, the lifted comparison null &gt; 0 yields false, so the command is
    /// disabled instead of throwing.
    /// </summary>
    public bool CanExecute(object parameter) => !_eftsFileInfo.IsReadOnly && _eftsFileInfo.EftsFile?.Photographs.Count > 0;

    public void Execute(object parameter) {
      _pageActivation.Show("Photo Crop");
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
