/*
 * Persisted camera configuration shared as a single MEF instance. It keeps a separate device,
 * video size, snapshot size and rotation for the photo camera and the document camera. All sizes
 * default to Level 30 (480 × 600).
 */
namespace CyvaTro.Photograph.Models
{
  using CyvaTro.Models;
  using System;
  using System.ComponentModel.Composition;
  using System.Drawing;
  using CyvaTro.Photograph.Enums;

  [Serializable]
  [Export( typeof( CameraSettings ) )]
  [PartCreationPolicy( CreationPolicy.Shared )]
  public class CameraSettings : SettingsBase<CameraSettings>
  {
    /// <summary>
    /// Sizes are width × height. CameraSettingsViewModel uses these three as its profile presets.
    /// </summary>
    public static readonly Size Level30Size = new( 480, 600 );
    public static readonly Size Level40Size = new( 768, 1024 );
    public static readonly Size PassportSize = new( 600, 600 );
    protected override string FileName => "Camera";
    /// <summary>
    /// Camera identifiers are stored as strings and start as "0".
    /// </summary>
    public string PhotoCamera { get; set; } = "0";
    public Size PhotoVideoSize { get; set; } = Level30Size;
    public Size PhotoSnapshotSize { get; set; } = Level30Size;
    public Rotation PhotoRotation { get; set; }
    public string DocumentCamera { get; set; } = "0";
    public Size DocumentVideoSize { get; set; } = Level30Size;
    public Size DocumentSnapshotSize { get; set; } = Level30Size;
    public Rotation DocumentRotation { get; set; }
    public bool DetectFace { get; set; } = true;
    public int DroppedFrames { get; set; } = 1;
    public bool Resize { get; set; }
    public bool ShowControls { get; set; }
  }
}
