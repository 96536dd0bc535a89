/*
 * Holds the frontal photograph of the open file as a BitmapSource for the photograph page. It
 * loads the image at construction and reloads it whenever a RefreshPhotoMessage arrives. Failures
 * while reloading are shown in an error box rather than propagating.
 */
namespace CyvaTro.Photograph.ViewModels
{
  using CommunityToolkit.Mvvm.Messaging;
  using CyvaTro.Efts.Standard;
  using System;
  using System.Windows.Media.Imaging;
  using System.ComponentModel.Composition;
  using CyvaTro.Extensions;
  using CyvaTro.Abstract;
  using CyvaTro.Messages;
  using CyvaTro.UI.ViewModel;

  [Export( typeof( PhotographViewModel ) )]
  [PartCreationPolicy( CreationPolicy.NonShared )]
  public class PhotographViewModel : ViewModelBase
  {
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IMessageBox _messageBox;
    private BitmapSource _photograph;

    public PhotographViewModel()
    {
    }

    [ImportingConstructor]
    public PhotographViewModel( IEftsFileInfo eftsFileInfo,
                                IMessageBox messageBox
                              )
    {
      _eftsFileInfo = eftsFileInfo;
      _messageBox = messageBox;

      // The first load is not wrapped in a try block, so its exceptions propagate out of
      // composition.
      Photograph = eftsFileInfo.EftsFile.Photographs.GetFrontalBitmapImage();

      // Registers this instance as the recipient, so each message replaces the bound image.
      Messenger.Register<RefreshPhotoMessage>(this, (_, _) =>
      {
        try
        {
          Photograph = _eftsFileInfo.EftsFile.Photographs.GetFrontalBitmapImage();
        }
        catch( Exception e )
        {
          _messageBox.ShowError( e.Message, "Cannot Import Photograph" );
        }
      } );
    }

    public BitmapSource Photograph
    {
      get => _photograph;
      set
      {
        // Notifies on every assignment, even when the same image is set again.
        _photograph = value;
        OnPropertyChanged( nameof( Photograph ) );
      }
    }
  }
}
