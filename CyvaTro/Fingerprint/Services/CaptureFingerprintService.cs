/*
 * Starts a manual capture of one finger. It first checks the EFTS file's annotations and stops
 * with a warning if this finger already has one. Otherwise it opens the capture page and sets up
 * that page's view model for a single finger, with an impression type and an optional profile. It
 * then asks the factory to create a scanner, and it does this only after the page is set up.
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
using CyvaTro.Fingerprint.Views;

namespace CyvaTro.Fingerprint.Services;

[Export(typeof(ICaptureFingerprintService))]
public class CaptureFingerprintService
    : ICaptureFingerprintService
{
    [Import]
    private IEftsFileInfo EftsFileInfo { get; set; }
    [Import]
    private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; }
    [Import]
    private IMessageBox MessageBox { get; set; }
    [Import]
    private IPageActivation PageActivation { get; set; }

    public void Capture(FingerPosition fingerPosition, ImpressionType impressionType = ImpressionType.LiveScanRolled, CaptureProfile? captureProfile = null)
    {
        // Any annotation on this finger blocks capture, so the page is never shown and no scanner
        // is created.
        if (EftsFileInfo.EftsFile.Annotations.Exists(fingerPosition))
        {
            MessageBox.ShowWarning("This finger was annotated as either being bandaged or amputated.", "Cannot Capture Fingerprint");
            return;
        }
        
        // The `as` cast gives null if Show returns nothing or another page type; the whole setup
        // below, including scanner creation, is then skipped.
        FingerprintCapturePage page = PageActivation.Show("Fingerprint Capture", null) as FingerprintCapturePage;
        if (page != null)
        {
            page.ViewModel.IsManualCapture = true;
            page.ViewModel.SingleFinger = fingerPosition;
            page.ViewModel.ImpressionType = impressionType;
            // When no profile is passed, the view model keeps whatever profile it already had.
            if (captureProfile != null)
            {
                page.ViewModel.CaptureProfile = captureProfile.Value;
            }
            FingercyvaTronerFactory.Create(true);
        }
    }
}
