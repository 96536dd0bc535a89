/*
 * A settings-menu entry for background removal, with localized text from resources and the view
 * key "Remove Background Settings".
 */
namespace CyvaTro.Photograph.SettingType
{
  using CyvaTro.Abstract;
  using CyvaTro.Photograph.Properties;

  public class RemoveBackgroundSettingType : SettingType
  {
    public override string Text => Resources.RemoveBackground;

    public override string View => "Remove Background Settings";
  }
}
