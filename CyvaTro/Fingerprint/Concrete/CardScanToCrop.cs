/*
 * Drives a card scan through to the crop page. It picks the card layout, hooks the scanner's
 * capture and error events, and runs the capture step the subclass supplies. It then turns the
 * captured bitmap into a WPF source with its resolution set, settles the capture profile and asks
 * the layout service for the crop bounds of the fields that profile uses. Last, it fills the crop
 * page's view model and arranges for Save on that page to go back.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Fingerprint.Views;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Helpers;
using CyvaTro.UI.Model;

namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// Scans a fingerprint card in the layout the flatbed settings name (the MITRE test targets: the FD258 card they are
/// printed on) and opens the page "Fingerprint Crop" with the scanned card, the crop bounds of the layout's fields
/// and the capture profile.
/// </summary>
internal abstract class CardScanToCrop
{
    private const string Heading = "Fingerprint Card";
    private const string MitreTestTargetLayout = "FD258";
    /// <summary>
    /// Shared recipient token for the messenger: every instance registers its Save handler under
    /// this one key, so a new scan replaces the old handler.
    /// </summary>
    private static readonly object CropPageOpener = new();

    [Import] private IPageActivation PageActivation { get; set; }
    [Import] private IEftsFileInfo EftsFileInfo { get; set; }
    [Import] private IDefaultCaptureProfileLayoutService LayoutService { get; set; }
    [Import] private IMessageBox MessageBox { get; set; }
    [Import] private IEventWriter EventWriter { get; set; }
    [Import] protected FlatbedSettings FlatbedSettings { get; set; }
    [ImportMany] private IEnumerable<ICardLayout> CardLayouts { get; set; }

    protected virtual bool IsMitreTest => false;

    public bool IsDefault()
    {
        return false;
    }

    /// <summary>
    /// Answers only when the requested MITRE mode equals this class's own, so a regular command and
    /// its MITRE subclass never both apply; a null enrollment mode gives false.
    /// </summary>
    protected bool CanScan(bool isMitreTest, CaptureDevice captureDevice)
    {
        return isMitreTest == IsMitreTest && !EftsFileInfo.IsReadOnly && EftsFileInfo.EnrollmentMode?.CanCapture(captureDevice) == true;
    }

    /// <summary>
    /// Runs <paramref name="startCapture"/> (given the card layout type) on <paramref name="scanner"/>, then opens the crop page.
    /// </summary>
    protected async Task ScanAsync(IScanBase scanner, Func<Type, Task> startCapture)
    {
        var layoutName = IsMitreTest ? MitreTestTargetLayout : FlatbedSettings.ScannerFrontLayout;
        // Matches the card name, or else the layout class name with hyphens read as underscores,
        // e.g. a setting of "A-B" finds a class named A_B.
        var layout = CardLayouts.FirstOrDefault(x => x.CardName == layoutName || x.GetType().Name == layoutName?.Replace('-', '_'));
        if (layout == null)
        {
            MessageBox.ShowError($"The card layout \"{layoutName}\" was not found.", Heading);
            return;
        }

        // Keeps the last ImageCaptured arguments; the handlers are local functions so that the
        // same delegates can be removed in finally.
        FingerprintCaptureEventArgs scan = null;
        void OnImageCaptured(object sender, FingerprintCaptureEventArgs e) => scan = e;
        void OnErrorMessage(object sender, ErrorMessageEventArgs e) => MessageBox.ShowError(e.Message, Heading);

        scanner.ImageCaptured += OnImageCaptured;
        scanner.ErrorMessage += OnErrorMessage;
        try
        {
            scanner.RelayOnly = true;
            scanner.IsMitreTest = IsMitreTest;
            scanner.Initialize();
            await startCapture(layout.GetType());
        }
        catch (Exception ex)
        {
            // Reports the innermost exception, which carries the real cause when a failure arrives
            // wrapped.
            ex = ex.GetBaseException();
            EventWriter.Write(ex, "Card Scan Error", EventLogEntryType.Error);
            MessageBox.ShowError(ex.Message, Heading);
        }
        finally
        {
            scanner.ImageCaptured -= OnImageCaptured;
            scanner.ErrorMessage -= OnErrorMessage;
            // The scanner is closed and disposed after every run, so callers hand over a scanner
            // for this one scan.
            scanner.CloseAllDevices();
            scanner.Dispose();
        }

        // Without an image, e.g. after an error, the crop page is not opened.
        if (scan?.Image != null)
            ShowCrop(layout, scan.Image, scan.DotsPerInch);
    }

    private void ShowCrop(ICardLayout layout, Bitmap image, int dpi)
    {
        BitmapSource source;
        using (var bitmap = new Bitmap(image)) // 32 bpp ARGB, which BitmapToBitmapSource takes
        {
            bitmap.SetResolution(dpi, dpi);
            source = bitmap.BitmapToBitmapSource();
        }
        // ShowCrop owns the captured bitmap and disposes it once the copy is made.
        image.Dispose();

        var profile = EftsFileInfo.CaptureProfile ?? EftsFileInfo.CaptureProfileDefault;
        // Writing the fallback back makes later pages use the profile the crop bounds were built
        // for.
        EftsFileInfo.CaptureProfile = profile;

        var fingers = LayoutService.GetProfileFingers(profile);
        var isSignatureRequired = EftsFileInfo.EnrollmentMode.NavigationItems?.Any(x => x.PageName == "Signature") == true;
        // Keys that are not a FingerPosition always stay; finger keys stay only when the profile's
        // fingers include them.
        var bounds = LayoutService.GetCardLayout(layout, profile, new System.Windows.Size(source.PixelWidth, source.PixelHeight), dpi, isSignatureRequired)
                                  .Where(x => x.Key is not FingerPosition position || fingers.Contains(position))
                                  .ToDictionary(x => x.Key, x => x.Value);

        if (PageActivation.Show("Fingerprint Crop") is not FingerprintCropPage page)
            return;

        page.ViewModel.CaptureProfile = profile;
        page.ViewModel.Source = source;
        page.ViewModel.CropBounds = new ObservableDictionary<object, Bounds>(bounds);
        // The first field becomes active; with no bounds it is null.
        page.ViewModel.ActiveFinger = page.ViewModel.CropBounds.Keys.FirstOrDefault();

        // Save on the crop page goes back to the page the card was scanned from, as Cancel does
        WeakReferenceMessenger.Default.Unregister<FingerprintCropSavedMessage>(CropPageOpener);
        // Unregistering first is needed because registering the same recipient twice for one
        // message type throws.
        WeakReferenceMessenger.Default.Register<FingerprintCropSavedMessage>(CropPageOpener, (_, _) => PageActivation.GoBack());
    }
}
