/*
 * A settings-menu entry with localized text. Its View string, "Camera Settings", matches the
 * PageName export metadata of CameraSettingsPage.
 */
namespace CyvaTro.Photograph.SettingType
{
  using CyvaTro.Abstract;
  using CyvaTro.Photograph.Properties;

  public class CameraSettingType : SettingType
  {
    public override string Text => Resources.CameraSettings;

    public override string View => "Camera Settings";
  }
}
