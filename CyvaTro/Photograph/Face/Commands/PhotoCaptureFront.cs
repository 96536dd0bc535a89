/*
 * MEF command "Photo Capture Front", marked as a default export through IsDefault metadata, that
 * shows the "Photo Capture" page. It is enabled only while IEftsFileInfo reports the file as
 * writable, and CanExecuteChanged relies on CommandManager.RequerySuggested, so that state is
 * re-checked on WPF's own requery triggers.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CyvaTro.Abstract;
  using CyvaTro.Models;

  [Export("Photo Capture Front", typeof(ICommand))]
  [ExportMetadata("IsDefault", true)]
  internal class PhotoCaptureFront : ICommand {
    private readonly IPageActivation _pageActivation;
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public PhotoCaptureFront(IEftsFileInfo eftsFileInfo, IPageActivation pageActivation) {
      _eftsFileInfo = eftsFileInfo;
      _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => !_eftsFileInfo.IsReadOnly;

    public void Execute(object parameter) {
      _pageActivation.Show("Photo Capture");
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
