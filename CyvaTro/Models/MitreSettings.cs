using System.ComponentModel.Composition;

namespace CyvaTro.Models;

/// <summary>
/// The MITRE print-quality settings (settings file "Mitre"): whether only certified printers may print cards.
/// </summary>
[Serializable]
[Export(typeof(MitreSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class MitreSettings : SettingsBase<MitreSettings>
{
    /// <summary>
    /// False by default, so no printer restriction applies until set.
    /// </summary>
    public bool CertifiedPrintersOnly { get; set; }

    protected override string FileName => "Mitre";
}
