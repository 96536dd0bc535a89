/*
 * Collects a subject signature into the shared EFTS file's signatures. The signature comes from
 * strokes on an InkCanvas and, when a device is connected, from a signature pad. Each collected
 * ink stroke re-encodes all strokes as vector bytes. Pad capture is started, stopped and cleared
 * by sending messages through WeakReferenceMessenger. Validate passes only when strokes exist and
 * all three acceptance toggles are on. Initialize creates the canvas, so it must run before the
 * commands touch InkCanvas.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Signature.Abstract;
using CyvaTro.Signature.Messages;
using CyvaTro.UI.Services;
using Point = System.Windows.Point;

namespace CyvaTro.Lite.ViewModel.Steps;

[ControlType(typeof(SignatureStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class SignatureStepViewModel : ControlViewModel<SignatureControlParams, SignatureControlState>
{
    private readonly IAppStore _appStore;

    private readonly ISignatureProvider _signatureProvider;

    private bool _hasSigPad;
    private bool _isBmpFormat;
    private bool _showCapture;
    private bool _showSave;
    private ICommand _captureSignatureCommand;
    private ICommand _clearSignatureCommand;
    private ICommand _saveSignatureCommand;

    private ICommand _acceptClickedCommand;
    public InkCanvas InkCanvas { get; set; }

    /// <summary>
    /// In the property bodies below, SignatureType.Subject resolves to the enum member, as C#
    /// allows when a property shares its type's name.
    /// </summary>
    private SignatureType SignatureType { get; set; }

    public byte[] SigPadBytes
    {
        get => _appStore?.ServiceStore?.EftsFileInfo?.EftsFile?.Signatures[SignatureType.Subject];
        set
        {
            _appStore?.ServiceStore?.EftsFileInfo.EftsFile.Signatures.Set(SignatureType.Subject,
                SignatureCompression.VectorData,
                value);
            // The bytes are stored as vector data, and an empty array counts as no strokes.
            State.HasStrokes = value.Length != 0;
            OnPropertyChanged(nameof(SigPadBytes));
        }
    }

    public Bitmap SubjectBitmap
    {
        get => _appStore?.ServiceStore?.EftsFileInfo?.EftsFile?.Signatures
            .GetBitmap(SignatureType.Subject);
        set
        {
            _appStore?.ServiceStore?.EftsFileInfo.EftsFile.Signatures.Set(SignatureType.Subject,
                SignatureCompression.Uncompressed, value);
            // Lifted comparisons on null give false, so assigning null, as ClearSignatureCommand
            // does, sets HasStrokes false. A bitmap with zero width or height does the same.
            State.HasStrokes = value?.Size.Width > 0 && value?.Size.Height > 0;
            OnPropertyChanged(nameof(SubjectBitmap));
        }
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

    public bool ShowSave
    {
        get { return _showSave; }
        set { SetProperty(ref _showSave, value); }
    }

    public ICommand CaptureSignatureCommand => _captureSignatureCommand ?? (_captureSignatureCommand =
        new RelayCommand(() =>
        {
            ShowCapture = false;
            ShowSave = true;

            // The buttons swap to show Save, and then the start message is sent synchronously on
            // the UI dispatcher.
            DispatcherHelper.UIDispatcher.Invoke(() => { WeakReferenceMessenger.Default.Send(new StartCaptureMessage()); });
        }));

    public ICommand ClearSignatureCommand => _clearSignatureCommand ?? (_clearSignatureCommand =
        new RelayCommand(() =>
        {
            InkCanvas.Strokes.Clear();
            State.HasStrokes = false;
            SubjectBitmap = null;
            if (HasSigPad)
            {
                // The clear message is sent only when a pad was detected at Initialize.
                WeakReferenceMessenger.Default.Send(new ClearCaptureMessage());
            }
        }));

    public ICommand SaveSignatureCommand => _saveSignatureCommand ?? (_saveSignatureCommand =
        new RelayCommand(() =>
        {
            // Does nothing without a pad. Otherwise it stops pad capture and swaps the buttons
            // back.
            if (HasSigPad)
            {
                WeakReferenceMessenger.Default.Send(new StopCaptureMessage());
                ShowCapture = true;
                ShowSave = false;
            }
        }));

    public SignatureStepViewModel()
    {
    }

    [ImportingConstructor]
    public SignatureStepViewModel(IAppStore appStore,
        [ImportMany] IEnumerable<ISignatureProvider> signatureProviders)
    {
        _appStore = appStore;
        // Keeps the first provider that reports a connected device at construction, or null when
        // none does. Initialize checks IsDeviceConnected on it again.
        _signatureProvider = signatureProviders.FirstOrDefault(x => x.IsDeviceConnected);
    }

    public override void Initialize()
    {
        if (InkCanvas != null)
        {
            // Detaches from the previous canvas before replacing it, so the old canvas no longer
            // writes signature data. Its strokes are dropped.
            InkCanvas.StrokeCollected -= InkCanvas_StrokeCollected;
        }

        InkCanvas = new InkCanvas();
        InkCanvas.StrokeCollected += InkCanvas_StrokeCollected;

        HasSigPad = _signatureProvider?.IsDeviceConnected ?? false;
        IsBmpFormat = _signatureProvider?.IsBMPFormat ?? false;

        ShowCapture = HasSigPad;
    }

    public override bool Validate()
    {
        return State.HasStrokes && State.Accept1 && State.Accept2 && State.Accept3;
    }

    public override void Dispose()
    {
        WeakReferenceMessenger.Default.Send(new StopCaptureMessage());

        base.Dispose();
    }

    private byte[] CreateSignatureData()
    {
        // Returning early also keeps points[^1] below from indexing an empty list.
        if (InkCanvas.Strokes.Count == 0)
        {
            return [];
        }

        var minX = InkCanvas.Strokes.Min(a => a.StylusPoints.Min(b => b.X));
        var maxX = InkCanvas.Strokes.Max(a => a.StylusPoints.Max(b => b.X));
        var minY = InkCanvas.Strokes.Min(a => a.StylusPoints.Min(b => b.Y));
        var maxY = InkCanvas.Strokes.Max(a => a.StylusPoints.Max(b => b.Y));

        // Gives four output units per canvas unit. Offsets above 16383.75 units exceed the 16-bit
        // range of the casts below.
        double scale = 4;

        List<byte> points = [];

        for (int i = 0; i < InkCanvas.Strokes.Count; i++)
        {
            for (int j = 0; j < InkCanvas.Strokes[i].StylusPoints.Count; j++)
            {
                var point = InkCanvas.Strokes[i].StylusPoints[j];

                // Each point is written as 16-bit big-endian x and then y, followed by a marker
                // byte: 254 between points of a stroke and 0 after a stroke's last point.
                ushort x = (ushort)((point.X - minX) * scale);

                points.Add((byte)(x >> 8));
                points.Add((byte)x);

                // Y is flipped, so it is 0 at the lowest point on screen and grows upward.
                ushort y = (ushort)((maxY - point.Y) * scale);
                points.Add((byte)(y >> 8));
                points.Add((byte)y);

                if (j == InkCanvas.Strokes[i].StylusPoints.Count - 1)
                {
                    points.Add(0);
                }
                else
                {
                    points.Add(254);
                }
            }
        }

        // The final marker becomes 255 to end the data. Example: one stroke from (10,20) to
        // (12,15) gives 00 00 00 00 FE and then 00 08 00 14 FF.
        points[^1] = (byte)255;

        return points.ToArray();
    }

    private void InkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
    {
        // Re-encodes every stroke on the canvas each time rather than appending only the new one.
        var imageBytes = CreateSignatureData();
        _appStore.ServiceStore.EftsFileInfo.EftsFile.Signatures.Set(SignatureType, SignatureCompression.VectorData, imageBytes);

        State.HasStrokes = InkCanvas.Strokes.Count > 0;
    }

    public ICommand AcceptClickedCommand => _acceptClickedCommand ?? (_acceptClickedCommand =
        new RelayCommand<int>(option =>
        {
            // Options 1 to 3 toggle the matching acceptance flag, and any other value is ignored.
            switch (option)
            {
                case 1:
                    State.Accept1 = !State.Accept1;
                    break;
                case 2:
                    State.Accept2 = !State.Accept2;
                    break;
                case 3:
                    State.Accept3 = !State.Accept3;
                    break;
            }
        }));
}
