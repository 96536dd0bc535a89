/*
 * Persisted flatbed scanner options shared as a single MEF instance: the selected device name
 * (null until one is chosen), resolution defaulting to 500 dpi, gamma 1.2, and X/Y offsets
 * starting at zero.
 */
using System;
using CyvaTro.Models;
using System.ComponentModel.Composition;

namespace CyvaTro.Photograph.Models;

[Serializable]
[Export(typeof(PhotoScanSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class PhotoScanSettings : SettingsBase<PhotoScanSettings>
{
  protected override string FileName => "PhotoScan";
  public string ScannerName { get; set; }
  public int ScannerDpi { get; set; } = 500;
  public double ScannerGamma { get; set; } = 1.2;
  public int ScannerOffsetX { get; set; }
  public int ScannerOffsetY { get; set; }
}
