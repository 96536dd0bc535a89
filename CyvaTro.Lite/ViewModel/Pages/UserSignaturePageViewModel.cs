/*
 * Captures a technician's signature, either from a connected signature pad or by drawing on an
 * InkCanvas, and registers it through the API service. Initialize must run first, because it
 * creates the canvas and sets the pad and button flags. With a pad, start, clear and stop are
 * signalled through WeakReferenceMessenger. The pad result is read from the service store via
 * SigPadBytes or OfficialBitmap, whose setters record the format. Without a pad,
 * CreateSignatureData packs the canvas strokes into bytes. Saving retries on failure until the
 * user stops retrying.
 */
using CyvaTro.Efts.Enums;
using static CyvaTro.Efts.EftsFile;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Signature.Abstract;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Signature.Messages;

namespace CyvaTro.Lite.ViewModel.Pages
{
	[Export(typeof(UserSignaturePageViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    public class UserSignaturePageViewModel : PageViewModel
    {
        private readonly IAppStore _appStore;
        private readonly IApiService _apiService;
        private readonly ISignatureProvider _signatureProvider;

        /// <summary>
        /// The format of the signature currently held. It is set to VectorData by the SigPadBytes
        /// setter and by CreateSignatureData, and to Uncompressed by the OfficialBitmap setter;
        /// SaveSignatureCommand branches on it.
        /// </summary>
        private SignatureCompression _format;

        private bool _enableSave;
        private bool _enableClear;
        private bool _hasStrokes;
        private bool _hasSigPad;
        private bool _isBmpFormat;
        private bool _showCapture;

        private ICommand _captureSignatureCommand;
        private ICommand _clearSignatureCommand;
        private ICommand _saveSignatureCommand;

        public UserSignaturePageViewModel()
        {

        }

        [ImportingConstructor]
        public UserSignaturePageViewModel(IAppStore appStore, IApiService apiService, [ImportMany] IEnumerable<ISignatureProvider> signatureProviders)
        {
            this._appStore = appStore;
            this._apiService = apiService;
            // Picks the first provider that reports a connected device at construction. With none
            // connected the provider stays null and the page works from the canvas alone.
            this._signatureProvider = signatureProviders.FirstOrDefault(x => x.IsDeviceConnected);
        }

        public override void Initialize()
        {
            if (InkCanvas != null)
            {
                // Detaching from the old canvas before replacing it keeps a repeated Initialize
                // from leaving a stale canvas wired to this view model.
                InkCanvas.StrokeCollected -= InkCanvas_StrokeCollected;
            }
            InkCanvas = new InkCanvas();
            InkCanvas.StrokeCollected += InkCanvas_StrokeCollected;

            // A null provider yields false for both flags through the null-conditional and
            // GetValueOrDefault.
            this.HasSigPad = (_signatureProvider?.IsDeviceConnected).GetValueOrDefault();
            this.IsBmpFormat = (_signatureProvider?.IsBMPFormat).GetValueOrDefault();
            this.ShowCapture = this.HasSigPad;
            // With a pad attached, save and clear stay enabled whether or not the canvas has
            // strokes.
            this.EnableSave = this.HasSigPad || this.HasStrokes;
            this.EnableClear = this.HasSigPad || this.HasStrokes;
        }

        public InkCanvas InkCanvas { get; set; }

        public byte[] SigPadBytes
        {
            get
            {
                // Returns null when the store, service store, file info or file is missing.
                return _appStore?.ServiceStore?.EftsFileInfo?.EftsFile?.Signatures[SignatureType.Official];
            }
            set
            {
                // Storing raw bytes marks the signature as vector data, and HasStrokes follows
                // whether any bytes arrived.
                _format = SignatureCompression.VectorData;

                _appStore?.ServiceStore?.EftsFileInfo.EftsFile.Signatures.Set(SignatureType.Official, _format, value);
                this.HasStrokes = value.Length > 0;

                // The value lives in the service store rather than in a backing field, so the
                // change is announced explicitly.
                OnPropertyChanged(nameof(SigPadBytes));
            }
        }

        public Bitmap OfficialBitmap
        {
            get { return _appStore?.ServiceStore?.EftsFileInfo?.EftsFile?.Signatures.GetBitmap(SignatureType.Official); }
            set
            {
                // Storing a bitmap marks the format as uncompressed; HasStrokes is true only for a
                // non-null bitmap with positive width and height.
                _format = SignatureCompression.Uncompressed;
                _appStore?.ServiceStore?.EftsFileInfo.EftsFile.Signatures.Set(SignatureType.Official, _format, value);
                this.HasStrokes = value?.Size.Width > 0 && value?.Size.Height > 0;

                OnPropertyChanged(nameof(OfficialBitmap));
            }
        }

        public bool EnableSave
        {
            get { return _enableSave; }
            set { SetProperty(ref _enableSave, value); }
        }

        public bool EnableClear
        {
            get { return _enableClear; }
            set { SetProperty(ref _enableClear, value); }
        }

        public bool HasStrokes
        {
            get { return _hasStrokes; }
            set { SetProperty(ref _hasStrokes, value); }
        }

        public bool HasSigPad
        {
            get { return _hasSigPad; }
            set { SetProperty(ref _hasSigPad, value); }
        }

        public bool IsBmpFormat
        {
            get { return _isBmpFormat; }
            set { SetProperty(ref _isBmpFormat, value); }
        }

        public bool ShowCapture
        {
            get { return _showCapture; }
            set { SetProperty(ref _showCapture, value); }
        }

        public ICommand CaptureSignatureCommand
        {
            get
            {
                return _captureSignatureCommand ?? (_captureSignatureCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
                {
                    this.ShowCapture = false;
                    this.EnableSave = this.HasSigPad || this.HasStrokes;
                    this.EnableClear = this.HasSigPad || this.HasStrokes;
                    // Invoke blocks until the message has been sent on the UI thread, and
                    // WeakReferenceMessenger delivers it to recipients within that call.
                    UI.Services.DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        WeakReferenceMessenger.Default.Send(new Signature.Messages.StartCaptureMessage());
                    });
                }));
            }
        }

        public ICommand ClearSignatureCommand
        {
            get
            {
                return _clearSignatureCommand ?? (_clearSignatureCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
                {
                    // The canvas is cleared in both modes, but the pad is told to clear only when
                    // one is attached.
                    InkCanvas.Strokes.Clear();
                    this.HasStrokes = false;
                    this.EnableSave = this.HasSigPad || this.HasStrokes;
                    this.EnableClear = this.HasSigPad || this.HasStrokes;
                    if (this.HasSigPad == true)
                    {
                        WeakReferenceMessenger.Default.Send(new Signature.Messages.ClearCaptureMessage());
                    }
                }));
            }
        }

        public ICommand SaveSignatureCommand
        {
            get
            {
                return _saveSignatureCommand ?? (_saveSignatureCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(async () =>
                {
                    byte[] bytes;
                    int width = 0;
                    int height = 0;

                    if (HasSigPad == true)
                    {
                        // Send delivers synchronously, so recipients of the stop message have run
                        // before SigPadBytes is checked.
                        WeakReferenceMessenger.Default.Send(new Signature.Messages.StopCaptureMessage());

                        // A missing or empty pad result stops the save with a modal. Otherwise
                        // _format, set by whichever of SigPadBytes or OfficialBitmap was assigned
                        // last, chooses between raw vector bytes and a bitmap converted to one-bit
                        // raw data with its width and height.
                        if (this.SigPadBytes == null || this.SigPadBytes.Length == 0)
                        {
                            AppNavigationService.ShowModal("No signature saved. Please try again.");
                            return;
                        }
                        else if (_format == SignatureCompression.VectorData)
                        {
                            bytes = this.SigPadBytes;
                        }
                        else if (_format == SignatureCompression.Uncompressed)
                        {
                            bytes = SignatureConverter.ConvertFromBmpToOneBitRaw(OfficialBitmap);
                            width = OfficialBitmap.Width;
                            height = OfficialBitmap.Height;
                        }
                        else
                        {
                            AppNavigationService.ShowModal("Unable to save signature.");
                            return;
                        }
                    }
                    else
                    {
                        // CreateSignatureData sets _format to VectorData itself, so it must run
                        // before the payload below reads _format. Width and height stay 0 for
                        // vector data.
                        bytes = CreateSignatureData();
                    }

                    Contracts.Models.Technician.SignatureData sig = new()
                    {
                        Data = bytes,
                        Format = _format,
                        Width = width,
                        Height = height,
                    };

                    // The loop runs until registration succeeds or the error modal returns
                    // anything other than true; Retry is created with true and Cancel without a
                    // value. On success the signature is kept in the app store and navigation is
                    // reset to the welcome page.
                    bool? retry = true;
                    while (retry == true)
                    {
                        try
                        {
                            await _apiService.RegisterSignature(_appStore.LoginCode, sig);
                            _appStore.TechnicianSignature = sig;

                            retry = false;
                            AppNavigationService.Reset(nameof(WelcomePageViewModel));
                        }
                        catch (Exception)
                        {
                            retry = AppNavigationService.ShowModal("Error saving signature", new List<ModalButton>() { new(ModalButtonTypes.Retry, true), new(ModalButtonTypes.Cancel) });
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Packs canvas strokes into 5 bytes per point: X high, X low, Y high, Y low, then a marker
        /// of 254 within a stroke or 0 at its end. X is measured from the leftmost point and Y is
        /// flipped upward from the lowest point, both times 4. Example: with inkMinX 10 and inkMaxY
        /// 40, point (12.5, 30) gives x 10 and y 40, so the bytes are 0, 10, 0, 40. An empty canvas
        /// returns an empty array.
        /// </summary>
        private byte[] CreateSignatureData()
        {
            _format = SignatureCompression.VectorData;

            if (this.InkCanvas.Strokes.Count == 0) { return Array.Empty<byte>(); }
            double inkMinX = this.InkCanvas.Strokes.Min(a => a.StylusPoints.Min(b => b.X));
            double inkMaxY = this.InkCanvas.Strokes.Max(a => a.StylusPoints.Max(b => b.Y));
            double scale = 4d;
            List<byte> points = new List<byte>();
            for (int a = 0; a < this.InkCanvas.Strokes.Count; a++)
            {
                for (int b = 0; b < this.InkCanvas.Strokes[a].StylusPoints.Count; b++)
                {
                    StylusPoint point = this.InkCanvas.Strokes[a].StylusPoints[b];
                    // Scaled offsets must stay below 65536 to fit in 16 bits, so the ink may span
                    // at most about 16384 units in either direction.
                    ushort x = (ushort)((point.X - inkMinX) * scale);
                    points.Add((byte)(x >> 8));
                    points.Add((byte)x);
                    ushort y = (ushort)((inkMaxY - point.Y) * scale);
                    points.Add((byte)(y >> 8));
                    points.Add((byte)y);
                    if (b == this.InkCanvas.Strokes[a].StylusPoints.Count - 1)
                    {
                        points.Add((byte)0);
                    }
                    else
                    {
                        points.Add((byte)254);
                    }
                }
            }
            // Turns the final stroke's 0 end marker into 255, marking the end of the whole
            // signature.
            points[^1] = 255;

            return points.ToArray();
        }

        private void InkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            // Unlike Initialize and the commands, this handler sets save and clear from the
            // strokes alone, without regard to HasSigPad.
            this.HasStrokes = this.InkCanvas.Strokes.Count > 0;
            this.EnableSave = this.HasStrokes;
            this.EnableClear = this.HasStrokes;
        }
    }
}
