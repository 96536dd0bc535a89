/*
 * Scanner settings dialog. It pulls its shared PhotoScanViewModel from the global MEF container,
 * points the model's CloseAction at setting DialogResult and closing, and loads the scanner list
 * once the window has loaded.
 */
using System.ComponentModel.Composition;
using System.Windows;
using CyvaTro.UI;
using CyvaTro.Photograph.ViewModels;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Photograph.Views;

public partial class PhotoScanDialog : DialogWindow
{
  public PhotoScanDialog()
  {
    InitializeComponent();
    var container = MEF.Container;
    // The imports must be satisfied before ViewModel is dereferenced below.
    container?.SatisfyImportsOnce( this );
    ViewModel.CloseAction = result =>
    {
      DialogResult = result;
      Close();
    };

    // Scanner discovery waits for Loaded, so the window is shown before the asynchronous device
    // lookup runs.
    Loaded += PhotoScanDialog_Loaded;
  }

  private async void PhotoScanDialog_Loaded( object sender, RoutedEventArgs e )
  {
    await ViewModel.Initialize();
  }

  [Import]
  public PhotoScanViewModel ViewModel
  {
    get => DataContext as PhotoScanViewModel;
    set => DataContext = value;
  }
}
