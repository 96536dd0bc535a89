/*
 * Backs the camera settings page. It wraps the shared CameraSettings through SettingsViewModelBase
 * and offers static lookup tables for binding: profile presets, rotation choices and capture
 * resolutions. Picking a profile other than the empty default copies its size into
 * PhotoSnapshotSize.
 */
namespace CyvaTro.Photograph.ViewModels
{
  using CommunityToolkit.Mvvm.Input;
  using System.ComponentModel.Composition;
  using System.Drawing;
  using System.Collections.Generic;
  using CyvaTro.Models;
  using CyvaTro.UI.ViewModel;
  using CyvaTro.Photograph.Enums;
  using CyvaTro.Photograph.Models;

  /// <summary>
  /// NonShared, so each page composition gets its own view model over the shared settings object.
  /// </summary>
  [Export( typeof( CameraSettingsViewModel ) )]
  [PartCreationPolicy( CreationPolicy.NonShared )]
  public class CameraSettingsViewModel : SettingsViewModelBase<CameraSettings>
  {
    private Size _profile;

    public CameraSettingsViewModel()
    {
    }

    [ImportingConstructor]
    public CameraSettingsViewModel( CameraSettings cameraSettings )
        : base( cameraSettings )
    {
    }

    public Size Profile
    {
      get => _profile;
      set
      {
        SetProperty( ref _profile, value );
        // The empty default entry in ProfileLevelCollection (null label) leaves the snapshot size
        // as it is.
        if( Profile != default )
        {
          Settings.PhotoSnapshotSize = Profile;
          // Raised for Settings so that bindings that read through Settings pick up the new
          // PhotoSnapshotSize.
          OnPropertyChanged( nameof( Settings ) );
        }
      }
    }

    /// <summary>
    /// Builds a new command on each read that runs the base class's SaveChanges with a null
    /// parameter.
    /// </summary>
    public override RelayCommand<object> SaveChanges => new( _ => base.SaveChanges.Execute( null ) );

    /// <summary>
    /// Each read builds a new dictionary keyed by Size value. The default(Size) key stands for "no
    /// profile selected".
    /// </summary>
    public static Dictionary<Size, string> ProfileLevelCollection => new()
    {
      { default, null },
      { CameraSettings.Level30Size, "Level 30 (480 x  600)" },
      { CameraSettings.PassportSize, "Passport (600 x  600)" },
      { CameraSettings.Level40Size, "Level 40 (768 x 1024)" }
    };

    /// <summary>
    /// Keys are Rotation member names as strings, not enum values.
    /// </summary>
    public static Dictionary<string, string> RotateFlagCollection => new()
    {
      { Rotation.None.ToString(), "No Rotation" },
      { Rotation.CounterClockwise.ToString(), "Counter Clockwise" },
      { Rotation.Clockwise.ToString(), "Clockwise" }
    };

    /// <summary>
    /// Lists each resolution in both orientations, for example 600×480 and 480×600, keyed width ×
    /// height.
    /// </summary>
    public static Dictionary<Size, string> ResolutionCollection => new()
    {
      { new Size( 600, 480), "600 W x 480 H" },
      { new Size( 480, 600), "480 W x 600 H" },
      { new Size( 600, 600), "600 W x 600 H" },
      { new Size(1024, 768), "1024 W x 768 H" },
      { new Size( 768,1024), "768 W x 1024 H" },
      { new Size(1280, 720), "1280 W x 720 H" },
      { new Size( 720,1280), "720 W x 1280 H" },
      { new Size(1920,1080), "1920 W x 1080 H" },
      { new Size(1080,1920), "1080 W x 1920 H" }
    };
  }
}
