using System.ComponentModel.DataAnnotations;

namespace CyvaTro.Enums;

/// <summary>
/// LiveScan is the zero value, so default(CaptureType) is LiveScan.
/// </summary>
public enum CaptureType
{
    /// <summary>
    /// Compatible with Live Scan.
    /// </summary>
    [Display(Name = "Live Scan")]
    LiveScan,

    /// <summary>
    /// Compatible with Card Scan.
    /// </summary>
    [Display(Name = "Card Scan")]
    CardScan
}
