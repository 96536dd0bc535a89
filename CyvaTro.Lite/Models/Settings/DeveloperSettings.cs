using System.ComponentModel.Composition;
using CyvaTro.Models;

namespace CyvaTro.Lite.Models.Settings;

/// <summary>
/// The developer's test appointment (settings file "Developer"), validated by F7 on the main window.
/// </summary>
[Serializable]
[Export(typeof(DeveloperSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class DeveloperSettings : SettingsBase<DeveloperSettings>
{
    /// <summary>
    /// Both values are plain strings. Nothing in this class checks their format.
    /// </summary>
    public string TestBarcode { get; set; }

    public string TestDOB { get; set; }

    /// <summary>
    /// Names the settings file this type is bound to.
    /// </summary>
    protected override string FileName => "Developer";
}
