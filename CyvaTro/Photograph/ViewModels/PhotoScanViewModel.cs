/*
 * Backs the scanner settings dialog. Initialize opens the flatbed scanner service, loads device
 * names into Scanners, and disposes the service even if the lookup fails. SaveChanges copies the
 * edited Settings into the shared _settings, saves them and closes with true. CloseDialog closes
 * with false. CloseAction has to be set by the view before either command runs.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Photograph.Models;
using CyvaTro.UI.ViewModel;
using System;

namespace CyvaTro.Photograph.ViewModels;

/// <summary>
/// Shared, so each new PhotoScanDialog reassigns CloseAction on this single instance.
/// </summary>
[Export(typeof(PhotoScanViewModel))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class PhotoScanViewModel : SettingsViewModelBase<PhotoScanSettings>
{
  private readonly IFlatbedScanners _flatbedScanners;
  /// <summary>
  /// Starts empty so that bindings have a list before Initialize finishes.
  /// </summary>
  private IList<string> _scanners = new List<string>();

  public PhotoScanViewModel()
  {
  }

  [ImportingConstructor]
  public PhotoScanViewModel( PhotoScanSettings photoScanSettings,
                             IFlatbedScanners flatbedScanners
                           )
    : base( photoScanSettings )
  {
    _flatbedScanners = flatbedScanners;
  }

  public override RelayCommand<object> SaveChanges => new( _ =>
  {
    _settings.Copy( Settings );
    _settings.Save();

    CloseAction( true );
  } );

  public string Title => "Scan Photograph";

  public Action<bool> CloseAction { get; set; }

  public ICommand CloseDialog => new RelayCommand( () => CloseAction( false ) );

  public async Task Initialize()
  {
    try
    {
      _flatbedScanners.Initialize();
      Scanners = await _flatbedScanners.GetDevicesAsync();
    }
    finally
    {
      // Runs after the awaited device lookup completes or throws.
      _flatbedScanners.Dispose();
    }
  }

  public IList<string> Scanners
  {
    get => _scanners;
    private set => SetProperty( ref _scanners, value );
  }
}
