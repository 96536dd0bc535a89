using System.ComponentModel.Composition;

namespace CyvaTro.Models;

/// <summary>
/// The backend addresses and the scheduling client (settings file "Url"). The Apim paths are
/// appended to <see cref="Apim"/> to give the enrollment, EFTS and My Card addresses.
/// </summary>
[Serializable]
[Export(typeof(UrlSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class UrlSettings : SettingsBase<UrlSettings>
{
    public string Api { get; set; }

    public string Apim { get; set; }

    /// <summary>
    /// Defaults apply when the file lacks these keys.
    /// </summary>
    public string ApimEnrollmentPath { get; set; } = "enrollment";

    public string ApimEftsPath { get; set; } = "efts";

    public string ApimMyCardPath { get; set; } = "mycard";

    public string Appointment { get; set; }

    public string ChannelingApi { get; set; }

    public string ClientAbbreviation { get; set; }

    /// <summary>
    /// SettingsBase adds ".json" and places the file under SettingsFolder.
    /// </summary>
    protected override string FileName => "Url";
}
