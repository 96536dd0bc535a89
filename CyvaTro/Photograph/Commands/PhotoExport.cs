/*
 * A MEF command, exported as "Photo Export", that writes the frontal photograph of the open file
 * to a JPEG path the user picks. CanExecute enables it only when the file is writable and holds at
 * least one photograph. Execute checks the count again, shows a save dialog and writes the
 * record's DAT bytes as they are. WPF re-asks CanExecute through CommandManager.RequerySuggested.
 */
namespace CyvaTro.Photograph.Commands
{
  using System.Windows.Input;
  using System;
  using System.IO;
  using Microsoft.Win32;
  using System.ComponentModel.Composition;
  using CyvaTro.Abstract;
  using CyvaTro.Efts.Standard;

  [Export( "Photo Export", typeof( ICommand ) )]
  internal class PhotoExport : ICommand
  {
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IMessageBox _messageBox;

    [ImportingConstructor]
    public PhotoExport( IEftsFileInfo eftsFileInfo,
                        IMessageBox messageBox )
    {
      _eftsFileInfo = eftsFileInfo;
      _messageBox = messageBox;
    }

    public bool CanExecute( object parameter )
    {
      // A null EftsFile makes the lifted comparison false, which disables the command.
      return ! _eftsFileInfo.IsReadOnly && _eftsFileInfo.EftsFile?.Photographs.Count > 0;
    }

    public void Execute( object parameter )
    {
      // Re-checks the count because Execute can be invoked without CanExecute being consulted
      // first.
      if( _eftsFileInfo.EftsFile?.Photographs.Count < 1 )
      {
        _messageBox.ShowWarning( "Error Exporting Photo", "There isn't a photo to export" );
        return;
      }

      var saveFileDialog = new SaveFileDialog
                           {
                             Title = "Export Photograph",
                             Filter = "Photograph|*.jpg;*.jpeg"
                           };
      // ShowDialog returns bool?, so both cancel (false) and a dismissed dialog (null) end here.
      if( saveFileDialog.ShowDialog() != true )
        return;

      try
      {
        var photograph = _eftsFileInfo.EftsFile.Photographs.FrontalRecord;
        File.WriteAllBytes( saveFileDialog.FileName, photograph.DAT );
      }
      catch( Exception ex )
      {
        // Write failures such as a locked or read-only path are reported in an error box instead
        // of propagating.
        _messageBox.ShowError( "Error Exporting Photo", ex.Message );
      }
    }

    public event EventHandler CanExecuteChanged
    {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
