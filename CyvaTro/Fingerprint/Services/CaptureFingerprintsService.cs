/*
 * Records the requested capture profile on the shared EFTS file info and then shows the capture
 * page. The order matters: pages that read EftsFileInfo.CaptureProfile when entered, such as the
 * summary view model, see the new value only because it is set before Show.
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

namespace CyvaTro.Fingerprint.Services;

[Export(typeof(ICaptureFingerprintsService))]
public class CaptureFingerprintsService
    : ICaptureFingerprintsService
{
    [Import]
    private IPageActivation PageActivation { get; set; }
    [Import]
    private IEftsFileInfo EftsFileInfo { get; set; }
 
    public void Capture(CaptureProfile captureProfile)
    {
        EftsFileInfo.CaptureProfile = captureProfile;

        PageActivation.Show("Fingerprint Capture");
    }
}
