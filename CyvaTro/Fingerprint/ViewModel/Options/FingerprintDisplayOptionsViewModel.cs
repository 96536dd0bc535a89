/*
 * Decides which capture profile options the fingerprint display offers and exposes the optional
 * commands for capturing, scanning cards, importing and calibrating. Each visibility flag applies
 * the same rules in order. A read-only file shows nothing. A mode with one profile shows only its
 * default. A profile already chosen shows only itself. Otherwise a profile shows when the mode
 * supports both it and live-scan capture. The Can… flags read their command's CanExecute each time
 * they are evaluated.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Fingerprint.ViewModel.Options;

[Export(typeof(IFingerprintDisplayOptionsViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintDisplayOptionsViewModel
    : EnrollmentOptionsViewModel, IFingerprintDisplayOptionsViewModel
{
    /// <summary>
    /// Example: with a writable file, two or more profiles in the mode and none chosen, Type04
    /// shows only if the mode can capture both Type04 and LiveScan. If Type07 has been chosen, this
    /// returns false.
    /// </summary>
    public bool Type04Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            // A single-profile mode is checked before the chosen profile, so in that mode only the
            // default decides.
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.Type04;
            }
            // CaptureProfile is nullable here, so this comparison is true only when it holds
            // exactly this profile.
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.Type04;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.Type04) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.LiveScan);
        }
    }
    /// <summary>
    /// Same rules as Type04Visible, applied to Type07.
    /// </summary>
    public bool Type07Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.Type07;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.Type07;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.Type07) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.LiveScan);
        }
    }
    /// <summary>
    /// Same rules as Type04Visible, applied to Type14.
    /// </summary>
    public bool Type14Visible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.Type14;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.Type14;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.Type14) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.LiveScan);
        }
    }
    /// <summary>
    /// Same rules as Type04Visible, applied to Type14Slaps.
    /// </summary>
    public bool Type14SlapsVisible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.Type14Slaps;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.Type14Slaps;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.Type14Slaps) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.LiveScan);
        }
    }
    /// <summary>
    /// Same rules as Type04Visible, applied to Type14SlapsBothThumbs.
    /// </summary>
    public bool Type14SlapsBothThumbsVisible
    {
        get
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }
            if (EftsFileInfo.EnrollmentMode.CaptureProfiles.Length == 1)
            {
                return EftsFileInfo.CaptureProfileDefault == CaptureProfile.Type14SlapsBothThumbs;
            }
            if (EftsFileInfo.CaptureProfile != null)
            {
                return EftsFileInfo.CaptureProfile == CaptureProfile.Type14SlapsBothThumbs;
            }
            return EftsFileInfo.EnrollmentMode.CanCapture(CaptureProfile.Type14SlapsBothThumbs) && EftsFileInfo.EnrollmentMode.CanCapture(CaptureDevice.LiveScan);
        }
    }

    /// <summary>
    /// AllowDefault lets composition succeed without an export; the property is then left null.
    /// </summary>
    [Import("Capture Fingerprints", AllowDefault = true)]
    public ICommand CaptureFingerprints { get; set; }

    /// <summary>
    /// Asks the command with a null parameter on each read; no notification is raised here when its
    /// CanExecute changes.
    /// </summary>
    public bool CanScanCard => ScanCard.CanExecute(null);
    [Import("Scan Fingerprint Card", AllowDefault = true)]
    public ICommand ScanCard { get; set; }

    public bool CanImportImage => ImportImage.CanExecute(null);
    [Import("Import Image", AllowDefault = true)]
    public ICommand ImportImage { get; set; }

    public bool CanImportEfts => ImportFingerprints.CanExecute(null);
    [Import("Import Fingerprints", AllowDefault = true)]
    public ICommand ImportFingerprints { get; set; }

    public bool CanCalibrate => CalibrateScanner.CanExecute(null);
    [Import("Calibrate Scanner", AllowDefault = true)]
    public ICommand CalibrateScanner { get; set; }
}
