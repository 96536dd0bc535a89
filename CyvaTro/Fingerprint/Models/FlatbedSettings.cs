using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Models;


namespace CyvaTro.Fingerprint.Models
{
#if WINDOWS
  [Serializable]
  [Export(typeof(FlatbedSettings))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
#endif
  public class FlatbedSettings : SettingsBase<FlatbedSettings>
  {
    public string? ScannerName { get; set; }
    public string? ScannerModel { get; set; }
    public string? ScannerSerialNo { get; set; }

    public int ScannerDpi { get; set; } = 500;

    public int ScannerOffsetX { get; set; }
    public int ScannerOffsetY { get; set; }
    public double ScannerGamma { get; set; } = 1.2;

    public string? ScannerFrontLayout { get; set; } = "FD258-CyvaTro";
    public string DynamSoftTwainKey { get; set; }

    public bool OverrideScannerParameters { get; set; }

    public int MatchingThreshold { get; set; } = 20;

    protected override string FileName => "CardScan";
  }
}
