/*
 * Shared, serializable settings for background removal, with FileName "Remove.BG" given to
 * SettingsBase. Url and BackgroundColor have defaults, while ApiKey starts null and must be set
 * before the command is enabled.
 */
namespace CyvaTro.Photograph.Face.Models {
  using System;
  using System.ComponentModel.Composition;
  using CyvaTro.Models;

  [Serializable]
  [Export(typeof(RemoveBackgroundSettings))]
  [PartCreationPolicy(CreationPolicy.Shared)]
  public class RemoveBackgroundSettings : SettingsBase<RemoveBackgroundSettings> {
    public string ApiKey { get; set; }

    public string Url { get; set; } = "https://api.remove.bg";

    public string BackgroundColor { get; set; } = "777777";

    protected override string FileName => "Remove.BG";
  }
}
