using System.ComponentModel.Composition;

namespace CyvaTro.Models;

/// <summary>
/// The PDF library's licence key, kept encrypted (base64 key and entropy; settings file "Pdf").
/// </summary>
[Serializable]
[Export(typeof(PdfSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class PdfSettings : SettingsBase<PdfSettings>
{
    /// <summary>
    /// Kept as stored text; this class neither encrypts nor decrypts either value.
    /// </summary>
    public string LicenseEntropy { get; set; }

    public string LicenseKey { get; set; }

    protected override string FileName => "Pdf";
}
