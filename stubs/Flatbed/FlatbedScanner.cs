// Stand-in for a TWAIN/WIA flatbed scanner (the IScanBase export that FlatbedScannerFactory hands out), which cannot be
// reached here. A capture "scans" a blank white page the size of the CardScanLayout (8.5 x 11 inches if none) at the
// FlatbedSettings resolution (500 dpi if none), raises ImageCaptured with the whole page, then Finished. It does not
// cut the page into the layout's fields and cannot calibrate. It can be initialized again after Dispose.
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Fingerprint.Flatbed
{
    [Export(typeof(IScanBase))]
    [ExportMetadata("IsDefault", false)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FlatbedScanner : IScanBase
    {
        private const int DefaultDpi = 500;
        private static readonly SizeF LetterInches = new SizeF(8.5f, 11f);
        private readonly FlatbedSettings? _settings;

        [ImportingConstructor]
        public FlatbedScanner([Import(AllowDefault = true)] FlatbedSettings? settings)
        {
            _settings = settings;
        }

        public bool IsScanning { get; private set; }
        public bool IsCalibrationSupported => false;
        public bool CanScanCard => true;
        public bool IsMitreTest { get; set; }
        public bool RelayOnly { get; set; }

        public FingerPosition? Position { get; set; }
        public CardScanLayout CardScanLayout { get; set; }
        public MakeModelSerialNo MakeModelSerialNo { get; } = new MakeModelSerialNo("Stand-in", "Flatbed", "0");

        public event EventHandler<EventArgs>? ScannerInitialized;
        public event EventHandler<FingerprintCaptureEventArgs>? ImageCaptured;
        public event EventHandler<SignatureCaptureEventArgs>? SignatureCaptured;
        public event EventHandler<ErrorMessageEventArgs>? ErrorMessage;
        public event EventHandler<EventArgs>? Finished;

        public void Initialize() => ScannerInitialized?.Invoke(this, EventArgs.Empty);

        public Task StartCaptureAsync()
        {
            IsScanning = true;
            try
            {
                var dpi = _settings?.ScannerDpi > 0 ? _settings.ScannerDpi : DefaultDpi;
                var inches = CardScanLayout is { ScanRect.Width: > 0 } layout
                    ? new SizeF((float)layout.LayoutInches.Width, (float)layout.LayoutInches.Height)
                    : LetterInches;

                var page = new Bitmap((int)Math.Round(inches.Width * dpi), (int)Math.Round(inches.Height * dpi));
                using (var graphics = Graphics.FromImage(page))
                    graphics.Clear(Color.White);
                page.SetResolution(dpi, dpi);

                ImageCaptured?.Invoke(this, new FingerprintCaptureEventArgs { Image = page, Size = page.Size, DotsPerInch = dpi });
            }
            finally
            {
                IsScanning = false;
                Finished?.Invoke(this, EventArgs.Empty);
            }
            return Task.CompletedTask;
        }

        public Task StartCalibrationAsync() => Task.CompletedTask;

        public void AbortCapture() => IsScanning = false;

        public void CloseAllDevices() => IsScanning = false;

        public void Dispose() => IsScanning = false;
    }
}
