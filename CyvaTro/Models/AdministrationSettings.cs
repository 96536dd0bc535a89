/*
 * Holds the administrator's station options as one shared MEF part, stored as Administration.json
 * through SettingsBase, whose constructor fills it from that file when the file exists. Properties
 * with no initializer start at their type's default when there is no file. Those with one keep it
 * unless the file sets them: language en-US, full screen, upper case, EFTS encryption, automatic
 * slap capture and a scanner restart delay of 1000.
 */
using System.ComponentModel.Composition;

namespace CyvaTro.Models;

/// <summary>
/// The station's settings, set by the administrator (settings file "Administration").
/// </summary>
[Serializable]
[Export(typeof(AdministrationSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class AdministrationSettings : SettingsBase<AdministrationSettings>
{
    public string Location { get; set; }

    public string ORI { get; set; }

    public string Collector { get; set; }

    public string Language { get; set; } = "en-US";

    public string CultureList { get; set; }

    public string CurrentScanner { get; set; }

    public bool FullScreen { get; set; } = true;

    public bool TabletMode { get; set; }

    public bool IsUpperCase { get; set; } = true;

    public bool EncryptEfts { get; set; } = true;

    public bool LogoutAfterSubmission { get; set; }

    public bool ShowEmployeeId { get; set; }

    public bool ShowClientId { get; set; }

    public bool ShowDefaultedValues { get; set; }

    public bool ShowLocationQRCode { get; set; }

    public bool EnableEntraLogin { get; set; }

    public bool UseBMPFormatForSignatures { get; set; }

    public bool UseDialogAnnotations { get; set; }

    public bool DisconnectScannerAfterEachFinger { get; set; }

    public bool CompareSlapsVsRolls { get; set; }

    public bool AutoCaptureSlaps { get; set; } = true;

    public bool EnableCropPageTrimming { get; set; }

    public int FingerPrintDelay { get; set; }

    public int ScannerRestartDelay { get; set; } = 1000;

    public bool AllowTraySelect { get; set; }

    public bool LayoutSettingsEnabled { get; set; }

    /// <summary>
    /// Gives the base class the file name, so these values live in Administration.json under the
    /// settings folder.
    /// </summary>
    protected override string FileName => "Administration";
}
