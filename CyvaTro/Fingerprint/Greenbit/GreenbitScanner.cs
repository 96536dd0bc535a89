/*
 * Runs a scanner through the GreenbitSdk wrapper as an exported scanner plugin. Initialize resets
 * the devices, selects the current one and picks a hardware or software beep. StartCapture stops
 * any running acquisition and starts auto-capture for the object mapped from FingerPosition, and
 * the SDK then reports each event to AcquisitionCallback. Preview frames go to OnImagePreview, and
 * final frames are finalized and sent to OnImageCaptured. After a final frame, a one-shot timer
 * fires 500 ms later and either restarts the same finger or asks for the next one, with
 * _retrySameFinger carrying that choice from AcquisitionEnd to the timer callback.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Greenbit.Properties;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Sdk;
using CyvaTro.Libraries.Greenbit.Services;
using CyvaTro.Libraries.Greenbit.Structs;

namespace CyvaTro.Fingerprint.Greenbit
{
    /// <summary>
    /// The class is exported under the base scanner contract with Name metadata, so a composition
    /// host can find it among other scanner implementations.
    /// </summary>
    [Export(typeof(FingercyvaTroner))]
    [ExportMetadata("Name", "Greenbit")]
    public class GreenbitScanner : FingercyvaTronerWindowHost
    {
        /// <summary>
        /// Created disabled in Initialize and armed only by RestartTimer, so Initialize must have
        /// run before any acquisition reaches the end phase.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Static, so each new GreenbitScanner overwrites it, and StartCapture passes whichever
        /// instance's AcquisitionCallback was assigned last; holding it in a field keeps the
        /// delegate referenced for as long as the SDK may call it.
        /// </summary>
        private static AcquisitionEventsManagerCallback _acquisitionCallbackFunction;
        /// <summary>
        /// Written by RestartTimer and read by Callback: true restarts the same finger, false
        /// raises OnCaptureNextFinger.
        /// </summary>
        private bool _retrySameFinger;
        /// <summary>
        /// Mirrors the blocking state last sent to the SDK, so the SDK calls are only made when the
        /// state actually changes.
        /// </summary>
        private bool _blockAutoCapture;

        public GreenbitScanner()
        {
            Greenbit = new GreenbitSdk();
            ErrorMessages = new ErrorMessages();
            _acquisitionCallbackFunction = AcquisitionCallback;
        }

        private GreenbitSdk Greenbit { get; }

        public override bool PartialInitialize()
        {
            // This scanner doesn't do a delta initialize
            return Initialize();
        }

        /// <summary>
        /// The order matters: all devices are exited first, so the SDK is initialized from a clean
        /// state before a current device is chosen.
        /// </summary>
        public override bool Initialize()
        {
            Greenbit.ExitAllDevices();
            Greenbit.Initialize();
            Greenbit.SetCurrentDevice();

            // A null or empty serial means no usable device, so this returns false and leaves
            // IsInitialized and Beep as they were.
            if (string.IsNullOrEmpty(Greenbit.GetCurrentDevice().SerialNumber))
            {
                return false;
            }

            IsInitialized = true;
            // If the device reports the Sound flag among its external equipment, the device beeper
            // is used; otherwise a software beep is used.
            if (Greenbit.GetOptionalExternalEquipment().HasFlag(OptionalExternalEquipment.Sound))
            {
                Beep = new BeepHardware();
            }
            else
            {
                Beep = new BeepSoftware();
            }

            // A due time and period of -1 create the timer without starting it.
            _timer = new Timer(Callback, null, -1, -1);

            return IsInitialized;
        }

        public override bool CanCapture
        {
            get { return true; }
        }

        public override string Make
        {
            get { return "Greenbit"; }
        }

        public override string Model
        {
            get { return Greenbit.Model; }
        }

        public override string SerialNo
        {
            get { return Greenbit.SerialNo; }
        }

        public override string Version
        {
            get { return "C"; }
        }

        /// <summary>
        /// The device serial number serves as the license key; any exception yields null.
        /// </summary>
        public override string GetLicenseKey()
        {
            try
            {
                Greenbit.Initialize();
                Greenbit.SetCurrentDevice();
                return SerialNo;
            }
            catch
            {
                return null;
            }
            finally
            {
                // Runs on success too, so after this call the devices are exited and Initialize
                // has to run again before scanning.
                Greenbit.ExitAllDevices();
            }
        }

        public override bool IsConnected
        {
            get
            {
                try
                {
                    // IsInitialized is checked first, so the device list is only queried after a
                    // successful Initialize; any exception from the query counts as disconnected.
                    return IsInitialized && Greenbit.GetAttachedDeviceList().Any();
                }
                catch
                {
                    return false;
                }
            }
        }

        public override void SetUpDecorator()
        {
            Decorator.Child = new System.Windows.Controls.Image();
        }

        public override void StartCapture()
        {
            // Stopping any running acquisition first keeps a restart from the retry timer from
            // overlapping a live acquisition.
            AbortCapture();

            IsScanning = true;
            IsRestart = false;
            IsKeypadReady = true;

            // ScannableObject itself throws InvalidEnumArgumentException for positions with no
            // mapping, before this check is reached.
            if (!Greenbit.CanScanObject(ScannableObject))
            {
                throw new InvalidOperationException($"This scanner cannot capture {ScannableObject}");
            }

            Greenbit.StartAcquisition(ScannableObject, AcquisitionOptions.AutoCapture, _acquisitionCallbackFunction);
        }

        /// <summary>
        /// Returns 1 when the event was handled or ignored. Any exception, including one for an
        /// unknown event, stops acquisition and returns 0. A non-success error code returns 1
        /// without raising a status message or any event.
        /// </summary>
        public int AcquisitionCallback(AcquisitionEvents acquisitionEvent,
            ErrorCodes errorCode,
            CapturedEventInfo eventInfo,
            IntPtr framePtr,
            int width,
            int height,
            double currentFrameRate,
            double nominalFrameRate,
            DiagnosticMessage diagnosticMessage,
            IntPtr userDefinedParameters)
        {
            try
            {
                if (errorCode != ErrorCodes.Success)
                {
                    return 1;
                }

                string[] messages = ErrorMessages.GetDiagnostics((int)diagnosticMessage);
                // Only the first diagnostic text is shown, and it is null when the diagnostics
                // give no text.
                OnStatusMessage(messages.FirstOrDefault());

                switch (acquisitionEvent)
                {
                    case AcquisitionEvents.PreviewPhaseEnd:
                        PreviewPhaseEnd();
                        break;
                    case AcquisitionEvents.ValidFrameAcquired:
                        ValidFrameAcquired(diagnosticMessage, framePtr, width, height);
                        break;
                    case AcquisitionEvents.AcquisitionEnd:
                        AcquisitionEnd(eventInfo, diagnosticMessage, framePtr, width, height);
                        break;
                    case AcquisitionEvents.AcquisitionError:
                        AcquisitionError();
                        break;
                    case AcquisitionEvents.ScannerStarted:
                        // Needs no work, but it is listed so the default branch does not treat it
                        // as unknown.
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(acquisitionEvent), acquisitionEvent, null);
                }

                return 1;
            }
            catch (Exception)
            {
                Greenbit.StopAcquisition();
                return 0;
            }
        }

        private void AcquisitionError()
        {
            OnStatusMessage("Acquisition Error - Scanning will now stop");
            // Only stops the device; the timer is not armed, so no retry and no move to the next
            // finger follow.
            AbortCapture();
        }

        /// <summary>
        /// A null frame or a timeout returns without arming the timer, so the sequence waits for
        /// another StartCapture. A frame that fails CheckForError is retried on the same finger.
        /// </summary>
        private void AcquisitionEnd(CapturedEventInfo eventInfo, DiagnosticMessage diagnostic, IntPtr framePtr, int width, int height)
        {
            if (framePtr == IntPtr.Zero)
            {
                return;
            }

            if (eventInfo.HasFlag(CapturedEventInfo.AcquisitionTimeout))
            {
                return;
            }

            if (!CheckForError((int)diagnostic))
            {
                RestartTimer(true);
                return;
            }

            var size = new Size(width, height);
            // The frame is copied into managed memory before finalization, so the byte array
            // handed to handlers does not depend on the SDK's buffer.
            byte[] bytes = CopyImage(framePtr, size);

            // Finalization is applied to the copied bytes; if this check throws, the exception
            // reaches AcquisitionCallback, which stops acquisition.
            GreenbitDll.CheckForError(GreenbitDll.ImageFinalization(bytes));

            var args = new FingerprintCaptureEventArgs
            {
                CaptureType = FingerPosition,
                RawImageData = bytes,
                Size = size
            };

            OnImageCaptured(args);

            // Handlers can set Cancel to reject the image, which rescans the same finger;
            // otherwise the next finger is requested 500 ms later.
            RestartTimer(args.Cancel);
        }

        /// <summary>
        /// Raises a preview for every non-null frame. For flat positions, it also switches
        /// auto-capture blocking according to that frame's diagnostics.
        /// </summary>
        private void ValidFrameAcquired(DiagnosticMessage diagnostic, IntPtr framePtr, int width, int height)
        {
            if (framePtr == IntPtr.Zero)
            {
                return;
            }

            // Rolled positions never change blocking, so any block set during a flat capture stays
            // in place until a clean flat frame clears it.
            if (FingerPosition.IsFlat())
            {
                // Any one of these flags is enough to block. For example, a frame with only
                // ExtLightTooStrong blocks capture, and the next frame without any of them
                // unblocks it.
                if (diagnostic.HasFlag(DiagnosticMessage.ScannerFailure)
                    || diagnostic.HasFlag(DiagnosticMessage.FlatFingerOutOfRegionTop)
                    || diagnostic.HasFlag(DiagnosticMessage.FlatFingerOutOfRegionLeft)
                    || diagnostic.HasFlag(DiagnosticMessage.ExtLightTooStrong)
                    || diagnostic.HasFlag(DiagnosticMessage.ScannerSurfaceNotNormal)
                    || diagnostic.HasFlag(DiagnosticMessage.TooNarrowRoll))
                {
                    BlockAutoCapture();
                }
                else
                {
                    UnblockAutoCapture();
                }
            }

            var size = new Size(width, height);
            byte[] rawImage = CopyImage(framePtr, new Size(width, height));

            var args = new FingerprintCaptureEventArgs
            {
                CaptureType = FingerPosition,
                RawImageData = rawImage,
                Size = size
            };

            OnImagePreview(args);
        }

        private void PreviewPhaseEnd()
        {
            // Beep stays null until Initialize has chosen an implementation, and the
            // null-conditional call skips the sound in that case.
            Beep?.Success();
        }

        private void RestartTimer(bool retry)
        {
            _retrySameFinger = retry;
            // A due time of 500 ms with period -1 fires once on a thread-pool thread. Calling this
            // again before it fires reschedules the timer, and the later retry value is the one
            // used.
            _timer.Change(500, -1);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so StartCapture and OnCaptureNextFinger are called off the
        /// caller's thread.
        /// </summary>
        private void Callback(object state)
        {
            if (_retrySameFinger)
            {
                StartCapture();
            }
            else
            {
                OnCaptureNextFinger();
            }
        }

        public override void AbortCapture()
        {
            // Only stops the SDK when this instance believes a scan is running, so repeated calls
            // are harmless.
            if (IsScanning)
            {
                Greenbit.StopAcquisition();
                IsScanning = false;
            }
        }

        /// <summary>
        /// Stops acquisition even if IsScanning is false, then marks the scanner uninitialized, so
        /// Initialize must run again before the next capture.
        /// </summary>
        public override void CloseAllDevices()
        {
            if (!IsInitialized)
            {
                return;
            }

            Greenbit.StopAcquisition();
            IsScanning = false;
            IsInitialized = false;
        }

        public override void Calibrate()
        {
        }

        /// <summary>
        /// Blocking also makes the device blink during acquisition, which signals that the frame is
        /// not acceptable yet.
        /// </summary>
        private void BlockAutoCapture()
        {
            if (_blockAutoCapture)
            {
                return;
            }

            _blockAutoCapture = true;

            Greenbit.SetAutoCaptureBlocking(true);
            Greenbit.BlinkDuringAcquisition(true);
        }

        private void UnblockAutoCapture()
        {
            if (!_blockAutoCapture)
            {
                return;
            }

            _blockAutoCapture = false;

            Greenbit.SetAutoCaptureBlocking(false);
            Greenbit.BlinkDuringAcquisition(false);
        }

        /// <summary>
        /// Recomputed on every read from the current FingerPosition, so a position change takes
        /// effect at the next StartCapture.
        /// </summary>
        private ScannableObject ScannableObject => GetScannableObject(FingerPosition);

        /// <summary>
        /// Individual positions map to rolled captures, and the plain positions map to flat thumbs
        /// or slaps. For example, PlainRightFour gives Slap4Right and PlainBothThumbs gives
        /// Slap2Thumbs; any other position throws.
        /// </summary>
        public static ScannableObject GetScannableObject(FingerPosition fingerPosition)
        {
            switch (fingerPosition)
            {
                case FingerPosition.RightThumb:
                    return ScannableObject.RollRightThumb;
                case FingerPosition.RightIndex:
                    return ScannableObject.RollRightIndex;
                case FingerPosition.RightMiddle:
                    return ScannableObject.RollRightMiddle;
                case FingerPosition.RightRing:
                    return ScannableObject.RollRightRing;
                case FingerPosition.RightLittle:
                    return ScannableObject.RollRightLittle;
                case FingerPosition.LeftThumb:
                    return ScannableObject.RollLeftThumb;
                case FingerPosition.LeftIndex:
                    return ScannableObject.RollLeftIndex;
                case FingerPosition.LeftMiddle:
                    return ScannableObject.RollLeftMiddle;
                case FingerPosition.LeftRing:
                    return ScannableObject.RollLeftRing;
                case FingerPosition.LeftLittle:
                    return ScannableObject.RollLeftLittle;
                case FingerPosition.PlainRightThumb:
                    return ScannableObject.FlatRightThumb;
                case FingerPosition.PlainLeftThumb:
                    return ScannableObject.FlatLeftThumb;
                case FingerPosition.PlainRightFour:
                    return ScannableObject.Slap4Right;
                case FingerPosition.PlainLeftFour:
                    return ScannableObject.Slap4Left;
                case FingerPosition.PlainBothThumbs:
                    return ScannableObject.Slap2Thumbs;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Groups scannable objects into finalization image types. For example, every rolled finger
        /// gives SINGLE_FINGER, and Slap2Indexes shares THUMBS_2 with Slap2Thumbs.
        /// </summary>
        public static ImageTypes GetImageType(ScannableObject scannableObject)
        {
            switch (scannableObject)
            {
                case ScannableObject.RollRightThumb:
                case ScannableObject.RollRightIndex:
                case ScannableObject.RollRightMiddle:
                case ScannableObject.RollRightRing:
                case ScannableObject.RollRightLittle:
                case ScannableObject.RollLeftThumb:
                case ScannableObject.RollLeftIndex:
                case ScannableObject.RollLeftMiddle:
                case ScannableObject.RollLeftRing:
                case ScannableObject.RollLeftLittle:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_SINGLE_FINGER;
                case ScannableObject.FlatRightThumb:
                case ScannableObject.FlatRightIndex:
                case ScannableObject.FlatRightMiddle:
                case ScannableObject.FlatRightRing:
                case ScannableObject.FlatRightLittle:
                case ScannableObject.FlatLeftThumb:
                case ScannableObject.FlatLeftIndex:
                case ScannableObject.FlatLeftMiddle:
                case ScannableObject.FlatLeftRing:
                case ScannableObject.FlatLeftLittle:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_SINGLE_FINGER_FLAT;
                case ScannableObject.Slap4Left:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_4;
                case ScannableObject.Slap4Right:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_4;
                case ScannableObject.Slap2Thumbs:
                case ScannableObject.Slap2Indexes:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_THUMBS_2;
                case ScannableObject.LowerHalfPalmLeft:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM;
                case ScannableObject.LowerHalfPalmRight:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM;
                case ScannableObject.UpperHalfPalmLeft:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER;
                case ScannableObject.UpperHalfPalmRight:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER;
                case ScannableObject.WriterPalmRight:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_WRITER_PALM;
                case ScannableObject.WriterPalmLeft:
                    return ImageTypes.NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_WRITER_PALM;
                default:
                    // Objects not listed above get the enum's zero value rather than an exception.
                    return 0;
            }
        }
    }
}
