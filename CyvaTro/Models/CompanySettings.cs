using System.ComponentModel.Composition;

namespace CyvaTro.Models;

/// <summary>
/// The company's settings (settings file "Company"): the employer printed on the cards when chosen "from settings".
/// </summary>
[Serializable]
[Export(typeof(CompanySettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class CompanySettings : SettingsBase<CompanySettings>
{
    public string FullNameAndAddress { get; set; }

    /// <summary>
    /// SettingsBase adds ".json" and places the file under SettingsFolder.
    /// </summary>
    protected override string FileName => "Company";
}
