/*
 * Base class for fingerprint scanner drivers. Subclasses supply device identity, setup, capture,
 * abort and calibration. This class holds the capture settings and raises status, progress,
 * platen, quality, preview and captured-image events. The keypad handlers send a play or stop
 * press to a warning acknowledgement, an image grab or a go-back request. Device error codes and
 * exceptions are turned into a retry or error dialog. The dialog services come through MEF
 * imports. The helper fields start as null, so a subclass sets Beep before the keypad handlers run
 * and ErrorMessages before CheckForError runs.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Runtime.InteropServices;
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Abstract;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Models;

namespace CyvaTro.Fingerprint.Abstract
{

    public abstract class FingercyvaTroner : ObservableObject
    {
        /// <summary>
        /// MEF composition fills these through [Import]. Until then they hold null despite the
        /// null-forgiving initializer.
        /// </summary>
        [Import] public IDialogAcceptRetry DisplayAcceptRetry { get; set; } = null!;
        [Import] public IDialogError DisplayError { get; set; } = null!;
        /// <summary>
        /// Nothing here assigns these helpers. A subclass must set them before any member that uses
        /// them runs.
        /// </summary>
        protected IBeep Beep = null!;
        protected IOverlays Overlays = null!;
        protected ILights Lights = null!;
        protected IErrorMessages ErrorMessages = null!;

        public virtual bool CanCapture => true;
        public virtual bool IsTwoFingerScanner => false;
        protected bool IsScanning { get; set; }
        protected bool IsRestart { get; set; }

        private bool _isInitialized;

        public bool IsWarning { get; set; }

        /// <summary>
        /// Only this flag raises PropertyChanged, and only when the value actually changes, through
        /// SetProperty. The other flags change without notification.
        /// </summary>
        protected bool IsInitialized
        {
            get { return _isInitialized; }
            set { SetProperty(ref _isInitialized, value); }
        }

        /// <summary>
        /// This gate for keypad presses starts false, so PlayButton and StopButton ignore every
        /// press until a subclass sets it to true.
        /// </summary>
        protected bool IsKeypadReady;

        public FingerPosition FingerPosition { get; set; }

        public CaptureProfile CaptureProfile { get; set; }
        public bool IsFlatFinger { get; set; }

        public abstract bool IsConnected { get; }

        public IAnnotations Annotations { get; set; } = null!;

        public abstract bool PartialInitialize();
        public abstract bool Initialize();

        public abstract string GetLicenseKey();

        public abstract void StartCapture();

        public abstract void AbortCapture();

        public abstract void CloseAllDevices();

        public abstract void Calibrate();

        public abstract string Make { get; }
        public abstract string Model { get; }
        public abstract string SerialNo { get; }
        public abstract string Version { get; }

        /// <summary>
        /// Built anew on each read from the three abstract identity properties.
        /// </summary>
        public MakeModelSerialNo MakeModelSerialNo => new(Make, Model, SerialNo);

        /// <summary>
        /// Each On… helper raises its event with a null-conditional invoke, so it does nothing when
        /// there are no subscribers. Subclasses may override it.
        /// </summary>
        protected virtual void OnStatusMessage(string statusMessage)
        {
            StatusMessage?.Invoke(this, new StatusMessageEventArgs(statusMessage));
        }

        public event EventHandler<StatusMessageEventArgs>? StatusMessage;

        protected virtual void OnInitializationProgress(int percent)
        {
            InitializationProgress?.Invoke(this, new ProgressEventArgs(percent));
        }

        public event EventHandler<ProgressEventArgs>? InitializationProgress;

        protected virtual void OnPlatenState(bool isPlatenDirty)
        {
            PlatenState?.Invoke(this, new PlatenEventArgs(isPlatenDirty));
        }

        public event EventHandler<PlatenEventArgs>? PlatenState;

        protected virtual void OnImageQuality(FingerPosition fingerPosition, NfiqQualityScore quality)
        {
            ImageQuality?.Invoke(this, new ImageQualityEventArgs(fingerPosition, quality));
        }

        public event EventHandler<ImageQualityEventArgs>? ImageQuality;

        protected virtual void OnImagePreview(FingerprintCaptureEventArgs e)
        {
            ImagePreview?.Invoke(this, e);
        }

        public event EventHandler<FingerprintCaptureEventArgs>? ImagePreview;

        protected virtual void OnImageCaptured(FingerprintCaptureEventArgs e)
        {
            ImageCaptured?.Invoke(this, e);
        }

        public event EventHandler<FingerprintCaptureEventArgs>? ImageCaptured;

        protected virtual void OnCaptureNextFinger()
        {
            CaptureNextFinger?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs>? CaptureNextFinger;

        protected virtual void OnGoBack()
        {
            GoBack?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs>? GoBack;

        protected virtual void OnPlayButtonPressed()
        {
            PlayButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs>? PlayButtonPressed;

        protected virtual void OnStopButtonPressed()
        {
            StopButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs>? StopButtonPressed;


        /// <summary>
        /// The gate is cleared while the press is handled and restored in finally, even if
        /// TakeCurrentImage throws. A press that arrives in the meantime returns at once. In
        /// warning mode the press acknowledges the warning with an OK beep and PlayButtonPressed
        /// instead of grabbing an image.
        /// </summary>
        protected void PlayButton()
        {
            if (!IsKeypadReady) return;
            try
            {
                IsKeypadReady = false;
                if (IsWarning)
                {
                    Beep.Ok();
                    OnPlayButtonPressed();
                    return;
                }
                TakeCurrentImage();
            }
            finally
            {
                IsKeypadReady = true;
            }
        }

        /// <summary>
        /// This is empty here, so outside warning mode a play press has no effect unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual void TakeCurrentImage()
        {
        }


        /// <summary>
        /// Uses the same gating as PlayButton. In warning mode it raises StopButtonPressed before
        /// the fail beep. Otherwise it raises GoBack.
        /// </summary>
        protected void StopButton()
        {
            if (!IsKeypadReady) return;
            try
            {
                IsKeypadReady = false;
                if (IsWarning)
                {
                    OnStopButtonPressed();
                    Beep.Fail();
                    return;
                }

                OnGoBack();
            }
            finally
            {
                IsKeypadReady = true;
            }
        }

        /// <summary>
        /// Returns true when GetError yields a null or empty message, meaning nothing to report. A
        /// retryable code shows the accept/retry dialog and returns that dialog's answer. Any other
        /// code shows the error dialog and returns false.
        /// </summary>
        protected bool CheckForError(int errorCode)
        {
            string errorMessage = ErrorMessages.GetError(errorCode);
            if (string.IsNullOrEmpty(errorMessage))
                return true;
            if (ErrorMessages.IsRetryable(errorCode))
                return DisplayAcceptRetry.Show(this, "Finger Capture Error", errorMessage);
            DisplayError.Show(this, "Finger Capture Error", errorMessage);
            return false;
        }

        /// <summary>
        /// Makes the same three-way decision as the code overload, with the message and
        /// retryability taken from the exception.
        /// </summary>
        protected bool CheckForError(Exception e)
        {
            string errorMessage = ErrorMessages.GetError(e);
            if (string.IsNullOrEmpty(errorMessage))
                return true;
            if (ErrorMessages.IsRetryable(e))
                return DisplayAcceptRetry.Show(this, "Finger Capture Error", errorMessage);
            DisplayError.Show(this, "Finger Capture Error", errorMessage);
            return false;
        }


        /// <summary>
        /// Copies Width × Height bytes from unmanaged memory, one byte per pixel with rows packed
        /// back to back. A 500 × 600 image gives 300,000 bytes. The source buffer must hold at
        /// least that many bytes.
        /// </summary>
        protected static byte[] CopyImage(nint image, Size size)
        {
            var data = new byte[size.Width * size.Height];
            Marshal.Copy(image, data, 0, data.Length);
            return data;
        }
    }
}
