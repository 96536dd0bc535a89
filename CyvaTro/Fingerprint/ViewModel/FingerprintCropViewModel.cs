/*
 * Turns rotated crop regions of one scanned source image into fingerprint and signature images for
 * the EFTS file. CropBounds maps each region key, either a FingerPosition or a SignatureType, to
 * its bounds, and GetRotatedSource renders a region upright into its own bitmap. ProcessCommand
 * sends each finger crop to the fingerprint service with its last flag false and merges the
 * reported errors into Errors, reusing earlier error objects whose message recurs. SaveCommand
 * asks for confirmation while unignored errors remain, then resamples fingerprints to 500 DPI when
 * needed, sends them to the service with the flag true, dithers signatures into the file and
 * broadcasts a saved message. OnPageEnter must run first, since it initializes the service and
 * CropBounds.
 */
using CyvaTro.Abstract;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Helpers;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.ImageProcessing.Services;
using CyvaTro.Printing.Concrete;
using CyvaTro.UI.Messages;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using System.Collections.ObjectModel;
using CyvaTro.UI.Helpers;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;
using Point = System.Windows.Point;
using Brushes = System.Windows.Media.Brushes;
using Emgu.CV;
using Emgu.CV.Structure;

namespace CyvaTro.Fingerprint.ViewModel
{
    /// <summary>
    /// FingerprintCropViewModel
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(FingerprintCropViewModel))]
    public class FingerprintCropViewModel : DemographicViewModel, IPartImportsSatisfiedNotification
    {
        #region private consts...
        private static readonly FingerprintCropSavedMessage _savedMessage = new FingerprintCropSavedMessage();
        /// <summary>
        /// Target DPI for saved fingerprints; the source DPI is compared against it with a
        /// float.Epsilon tolerance.
        /// </summary>
        private static readonly float _resolution = 500f;
        private readonly IMessageBox _messageBox;
        private readonly IPageActivation _pageActivation;
        private readonly IProcessFingerprintService _processFingerprintService;
        private readonly CardPrintSettings _cardPrintSettings;
        private readonly IEftsFileInfo _eftsFile;
        private readonly IDefaultCaptureProfileLayoutService _defaultCaptureProfileLayoutService;
        #endregion

        #region backing fields
        /// <summary>
        /// Keys are FingerPosition or SignatureType values; the CropBounds setter filters what is
        /// stored here.
        /// </summary>
        private ObservableDictionary<object,Bounds> _cropBounds;
        private ObservableDictionary<FingerPosition, ObservableCollection<CaptureError>> _errors = new ObservableDictionary<FingerPosition, ObservableCollection<CaptureError>>();
        /// <summary>
        /// Holds a CropBounds key; ImageCrop_Updated re-renders the preview for this region.
        /// </summary>
        private object _activeFinger;
        /// <summary>
        /// Only Width and Height are ever written, from Source's pixel size.
        /// </summary>
        private Rect _sourceRect;
        private BitmapSource _source;
        private BitmapSource _croppedSource;
        private bool _saveEnabled;
        private bool _processingEnabled;
        private bool _showList;
        private bool _showPreview = true;
        private ICommand _processCommand;
        private ICommand _saveCommand;
        private ICommand _cancelCommand;
        #endregion

        #region ctors
        /// <summary>
        /// Primary use is for design time
        /// </summary>
        public FingerprintCropViewModel()
        {
        }

        [ImportingConstructor]
        public FingerprintCropViewModel(IPageActivation pageActivation
                                        , IMessageBox messageBox
                                        , IProcessFingerprintService processFingerprintService
                                        , CardPrintSettings cardPrintSettings
                                        , IEftsFileInfo eftsFile
                                        , IDefaultCaptureProfileLayoutService defaultCaptureProfileLayoutService)
        {
            _pageActivation = pageActivation;
            _processFingerprintService = processFingerprintService;
            _messageBox = messageBox;
            _cardPrintSettings = cardPrintSettings;
            _eftsFile = eftsFile;
            _defaultCaptureProfileLayoutService = defaultCaptureProfileLayoutService;
        }
        #endregion

        #region IPageViewModel
        /// <summary>
        /// Handles getting the source from the capture view model... then displaying it to the image viewer.
        /// </summary>
        /// <param name="parameter"></param>
        public override void OnPageEnter(object parameter = null)
        {
            // Existing bounds survive re-entry and only a missing map is created, whereas Errors
            // is reset on every entry.
            CropBounds ??= new ObservableDictionary<object, Bounds>();
            Errors = new ObservableDictionary<FingerPosition, ObservableCollection<CaptureError>>();
            ProcessingEnabled = true;
            SaveEnabled = false;

            // The service is initialized before any processing or saving can call
            // ProcessNonLiveScan.
            _processFingerprintService.Initialize();

            // ...subscribe to messages
            WeakReferenceMessenger.Default.UnregisterAll(this);
            // The preceding UnregisterAll matters: WeakReferenceMessenger throws when the same
            // message type is registered twice for one recipient.
            WeakReferenceMessenger.Default.Register<ImageCropUpdatedMessage>(this, ImageCrop_Updated);

            base.OnPageEnter(parameter);
        }

        public override void OnPageLeave()
        {
            //Cleanup...
            WeakReferenceMessenger.Default.UnregisterAll(this);

            base.OnPageLeave();
        }
        #endregion

        #region properties
        public ObservableDictionary<object, Bounds> CropBounds
        {
            get => _cropBounds;
            set
            {
                // Finger regions that already have an annotation in the file are dropped, every
                // signature region is kept, and any other key type is discarded. Example: two
                // finger keys, one annotated, plus one signature key leave the unannotated finger
                // and the signature.
                var bounds = value.Where(x => x.Key is FingerPosition && _eftsFile.EftsFile.Annotations[(FingerPosition)x.Key] == null)
                                   .Union(value.Where(x => x.Key is SignatureType))
                                   .ToDictionary(x => x.Key, x => x.Value);

                // A fresh dictionary is stored, so the caller's instance is never kept and the
                // change is always raised.
                SetProperty(ref _cropBounds, new ObservableDictionary<object, Bounds>(bounds));
            }
        }
        public object ActiveFinger
        {
            get => _activeFinger;
            set => SetProperty(ref _activeFinger, value);
        }
        public BitmapSource Source
        {
            get => _source;
            set
            {
                SetProperty(ref _source, value);
                if (Source == null)
                    return;

                // A null Source leaves the previous size in _sourceRect.
                _sourceRect.Width = Source.PixelWidth;
                _sourceRect.Height = Source.PixelHeight;
            }
        }
        public BitmapSource CroppedSource
        {
            get => _croppedSource;
            set => SetProperty(ref _croppedSource, value);
        }
        public ObservableDictionary<FingerPosition, ObservableCollection<CaptureError>> Errors
        {
            get => _errors;
            set => SetProperty(ref _errors, value);
        }
        public bool SaveEnabled
        {
            get => _saveEnabled;
            set => SetProperty(ref _saveEnabled, value);
        }
        public bool ProcessingEnabled
        {
            get => _processingEnabled;
            set => SetProperty(ref _processingEnabled, value);
        }
        public bool ShowList
        {
            get => _showList;
            set => SetProperty(ref _showList, value);
        }
        public bool ShowPreview
        {
            get => _showPreview;
            set => SetProperty(ref _showPreview, value);
        }
        #endregion


        #region commands
        /// <summary>
        /// Save stays disabled until a full pass over every finger region has finished; signature
        /// regions are not processed here.
        /// </summary>
        public ICommand ProcessCommand => _processCommand ??= new RelayCommand(() =>
        {
            ProcessingEnabled = false;
            SaveEnabled = false;

            foreach (var position in CropBounds.Where(x => x.Key is FingerPosition).Select(x => (FingerPosition)x.Key))
            {
                ProcessFingerprint(position);
            }

            // Errors only holds fingers that still have errors, so its count decides whether the
            // list is shown.
            ShowList = Errors.Count > 0;

            ProcessingEnabled = true;

            SaveEnabled = true;
        });
        public ICommand SaveCommand => _saveCommand ??= new RelayCommand(() =>
        {
            bool ContinueWithErrors()
            {
                // Errors marked Ignore do not trigger the prompt; answering no cancels the whole
                // save.
                if (Errors.Any(x => x.Value.Any(y => !y.Ignore)) && !_messageBox.AskQuestion("There are errors present. Are you sure you would like to save?", "Save Confirmation"))
                {
                    return false;
                }

                return true;
            }

            if (!ContinueWithErrors())
                return;

            // Fingerprints are saved before signatures, and each finger is resampled again from
            // its bounds rather than reusing the processing pass.
            foreach (var position in CropBounds.Where(x => x.Key is FingerPosition).Select(x => (FingerPosition)x.Key))
            {
                SaveFingerprint(position);
            }

            foreach (var sigType in CropBounds.Where(x => x.Key is SignatureType).Select(x => (SignatureType)x.Key))
            {
                SaveSignature(sigType);
            }

            // Sent even when a signature's dithering fails, because SaveSignature catches and
            // shows that error itself.
            WeakReferenceMessenger.Default.Send(_savedMessage);
        });
        public ICommand CancelCommand => _cancelCommand ??= new RelayCommand(() =>
        {
            // Navigates back without saving anything.
            _pageActivation.GoBack();
        });
        #endregion

        #region helpers
        /// <summary>
        /// Passed to the layout service to find the size limit for each finger when saving.
        /// </summary>
        public CaptureProfile CaptureProfile { get; set; }

        private void ImageCrop_Updated(object recipient, ImageCropUpdatedMessage message)
        {
            // The preview uses unrounded bounds, so its size is the bounds' truncated width and
            // height, unlike the rounded images used for processing and saving.
            CroppedSource = GetRotatedSource(CropBounds[ActiveFinger], false, false);
        }
        /// <summary>
        /// Processes the requested fingerprint
        /// </summary>
        /// <param name="position"></param>
        private void ProcessFingerprint(FingerPosition position)
        {
            var newErrors = new List<CaptureError>();

            try
            {
                // round is true and up false, so both dimensions go through RoundDown.
                var source = GetRotatedSource(CropBounds[position], true);

                Bitmap bitmap;

                using (MemoryStream str = new MemoryStream())
                {
                    BmpBitmapEncoder enc = new BmpBitmapEncoder();
                    // The WPF render is re-encoded as BMP so System.Drawing can load it as a
                    // Bitmap.
                    enc.Frames.Add(BitmapFrame.Create(source));
                    enc.Save(str);

                    bitmap = new Bitmap(str);
                    // The render was made at 96 DPI; stamping the source's DPI makes
                    // HorizontalResolution report the scan's resolution to the service.
                    bitmap.SetResolution((float)Source.DpiX, (float)Source.DpiY);
                }

                var data = Bitmaps.GetGrayscaleRawFromBitmap(bitmap);

                // Called with false here and with true in SaveFingerprint.
                newErrors = _processFingerprintService.ProcessNonLiveScan(position, data, bitmap.Size, bitmap.HorizontalResolution, false);

            }
            catch (Exception ex)
            {
                // Any failure becomes a single error for this position instead of escaping the
                // command.
                newErrors = new List<CaptureError> { new CaptureError(ex.Message ?? "") };
            }

            if (!Errors.ContainsKey(position))
            {
                Errors.Add(position, new ObservableCollection<CaptureError>());
            }

            // Old error objects whose message appears again are reused, so an Ignore choice
            // carries over to the rerun. Example: old {A ignored, B} and new {A, C} give {A
            // ignored, C}.
            var previousErrors = Errors[position].Where(x => newErrors.Any(y => y.Message == x.Message)).ToList();

            Errors[position].Clear();
            foreach (var newError in newErrors)
            {
                var oldError = previousErrors.SingleOrDefault(x => x.Message == newError.Message);
                if (oldError != null)
                {
                    Errors[position].Add(oldError);
                }
                else
                {
                    Errors[position].Add(newError);
                }
            }

            // A finger with no errors is removed entirely, which keeps Errors.Count equal to the
            // number of failing fingers.
            if (Errors[position] == null || Errors[position].Count == 0)
            {
                Errors.Remove(position);
            }
        }
        /// <summary>
        /// SaveFingerprint
        /// </summary>
        /// <param name="position"></param>
        private void SaveFingerprint(FingerPosition position)
        {
            // round is true and up false, the same rounding as the processing pass.
            var source = GetRotatedSource(CropBounds[position], true);

            Bitmap bitmap;

            using (MemoryStream str = new MemoryStream())
            {
                var enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(source));
                enc.Save(str);
                // Rewinds the stream so the Bitmap reads the encoded image from the start.
                str.Position = 0;

                // This bitmap is disposed with the block, so the bitmap kept afterwards is always
                // a new image or a copy.
                using var preResizedBitmap = new Bitmap(str);
                var inputResX = (float)Source.DpiX;
                var inputResY = (float)Source.DpiY;

                // Resampling happens only when either axis differs from 500 DPI.
                if (Math.Abs(inputResX - _resolution) > float.Epsilon || Math.Abs(inputResY - _resolution) > float.Epsilon)
                {
                    // Resize to 500 DPI
                    var scaleX = _resolution / inputResX;
                    var scaleY = _resolution / inputResY;
                    // Each axis is scaled separately. Example: at 1000 DPI a 400 by 600 crop has
                    // scale 0.5 and becomes about 200 by 300.
                    var resizedW = (int)MathHelpers.RoundDown(preResizedBitmap.Width * scaleX, 4);
                    var resizedH = (int)MathHelpers.RoundDown(preResizedBitmap.Height * scaleY, 4);

                    bitmap = new Bitmap(resizedW, resizedH);
                    // Stamps 500 DPI so HorizontalResolution reports the new resolution to the
                    // service.
                    bitmap.SetResolution(_resolution, _resolution);

                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(preResizedBitmap, 0, 0, resizedW, resizedH);
                    }

                    // Crop if larger than the default layout size.
                    var defaultSize = _defaultCaptureProfileLayoutService.GetDefaultPositionSize(position, CaptureProfile);

                    // Only resampled images are checked against the layout size; a source already
                    // at 500 DPI is saved at its crop size.
                    if (resizedW > defaultSize.Width || resizedH > defaultSize.Height)
                    {
                        // Replaces the resampled bitmap with a centred crop no larger than the
                        // default size.
                        bitmap = CropToFit(bitmap, (int)defaultSize.Width, (int)defaultSize.Height);
                    }
                }
                else
                {
                    // Already at 500 DPI
                    bitmap = new Bitmap(preResizedBitmap);
                    // The copy keeps the source's own DPI.
                    bitmap.SetResolution(inputResX, inputResY);
                }
            }

            var data = Bitmaps.GetGrayscaleRawFromBitmap(bitmap);

            // Sends the image to the service with the flag set to true.
            _processFingerprintService.ProcessNonLiveScan(position, data, bitmap.Size, bitmap.HorizontalResolution, true);
        }
        /// <summary>
        /// Saves the requested source to the Efts file signatures.
        /// </summary>
        /// <param name="sigType"></param>
        private void SaveSignature(SignatureType sigType)
        {
            // round and up are both true, so both dimensions go through RoundUp instead of
            // RoundDown.
            var source = GetRotatedSource(CropBounds[sigType], true, true);

            Bitmap bitmap;

            using (MemoryStream str = new MemoryStream())
            {
                var enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(source));
                enc.Save(str);

                bitmap = new Bitmap(str);
                // Stamps the scan's DPI over the 96 DPI render.
                bitmap.SetResolution((float)Source.DpiX, (float)Source.DpiY);
            }

            try
            {
                byte[] data = Bitmaps.GetGrayscaleRawFromBitmap(bitmap);

                // The grayscale bytes are loaded into an Emgu image of the bitmap's size for
                // dithering.
                Image<Gray, Byte> gray = new Image<Gray, byte>(bitmap.Size);
                gray.Bytes = data;

                using var image = gray;

                var settings = _cardPrintSettings.DitheringSettings;
                // The dither step receives the source's horizontal DPI.
                settings.InputDPI = (float)Source.DpiX;

                using var dithered = BlackWhitePrintService.Dither(image, settings);
                using var transformedGray = Emgu.CV.BitmapExtension.ToImage<Emgu.CV.Structure.Gray, byte>(dithered);
                // Stored uncompressed, using the dithered image's raw bytes and size.
                using (var mat = transformedGray.Mat)
                    base.EftsFileInfo.EftsFile.Signatures.Set(sigType, SignatureCompression.Uncompressed, mat.GetRawData(), dithered.Size);
            }
            catch (Exception ex)
            {
                // The error is shown, not rethrown, so the save goes on with the remaining
                // signatures and the saved message.
                _messageBox.ShowError(ex.Message, "Signature Error");
            }
        }

        /// <summary>
        /// Gets the rotated crop of the source described by the bounds.
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        private BitmapSource GetRotatedSource(Bounds bounds, bool round = false, bool up = false)
        {
            // The centre of the bounds is the rotation pivot.
            Point rotationPoint = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            DrawingVisual canvas = new DrawingVisual();

            using (DrawingContext canvasContext = canvas.RenderOpen())
            {
                // Drawn before any transform, this white rectangle covers the source area from the
                // origin and fills gaps the rotated image leaves in the target.
                canvasContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, Source.PixelWidth, Source.PixelHeight));
                canvasContext.PushTransform(new TranslateTransform(-rotationPoint.X, -rotationPoint.Y));
                // Pushed transforms apply to the drawn image innermost first: shift by the rotated
                // half-size vector, rotate by -Rotation about the centre, then shift the centre by
                // its negative offset, so the crop region lands at the target's top-left.
                canvasContext.PushTransform(new RotateTransform(-bounds.Rotation, rotationPoint.X, rotationPoint.Y));

                var translate = VisualHelpers.RotateVector(bounds.Width / 2, bounds.Height / 2, bounds.Rotation);

                canvasContext.PushTransform(new TranslateTransform(translate.X, translate.Y));

                canvasContext.DrawImage(Source, new Rect(0, 0, Source.PixelWidth, Source.PixelHeight));
            }

            // Without round the width is truncated; with round it goes through RoundDown, or
            // RoundUp when up is set, each with 4.
            int width = (!round) ? (int)bounds.Width : (up) ? (int)MathHelpers.RoundUp(bounds.Width, 4) : (int)MathHelpers.RoundDown(bounds.Width, 4);
            int height = (!round) ? (int)bounds.Height : (up) ? (int)MathHelpers.RoundUp(bounds.Height, 4) : (int)MathHelpers.RoundDown(bounds.Height, 4);

            // Rendered at 96 DPI; callers stamp the scan's DPI on the bitmaps they build from it.
            RenderTargetBitmap target = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            target.Render(canvas);

            return target;
        }

        private System.Drawing.Bitmap CropToFit(System.Drawing.Bitmap input, int targetWidth, int targetHeight)
        {
            // An axis smaller than its target keeps its full size. Example: 420 by 520 into 400 by
            // 500 gives a 400 by 500 crop starting at 10, 10, so equal margins are removed on each
            // side.
            int cropWidth = Math.Min(targetWidth, input.Width);
            int cropHeight = Math.Min(targetHeight, input.Height);

            int x = (input.Width - cropWidth) / 2;
            int y = (input.Height - cropHeight) / 2;

            var rect = new System.Drawing.Rectangle(x, y, cropWidth, cropHeight);
            return input.Clone(rect, input.PixelFormat);
        }

        #endregion
    }
}
