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
    [Export(typeof(FingercyvaTroner))]
    [ExportMetadata("Name", "Greenbit")]
    public class GreenbitScanner : FingercyvaTronerWindowHost
    {
        private Timer _timer;

        private static AcquisitionEventsManagerCallback _acquisitionCallbackFunction;
        private bool _retrySameFinger;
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

        public override bool Initialize()
        {
            if (string.IsNullOrEmpty(Greenbit.GetCurrentDevice().SerialNumber))
            {
                return false;
            }

            Greenbit.ExitAllDevices();
            Greenbit.Initialize();
            Greenbit.SetCurrentDevice();

            IsInitialized = true;
            if (Greenbit.GetOptionalExternalEquipment().HasFlag(OptionalExternalEquipment.EBT))
            {
                Beep = new BeepHardware();
            }
            else
            {
                Beep = new BeepSoftware();
            }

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
                Greenbit.ExitAllDevices();
            }
        }

        public override bool IsConnected
        {
            get
            {
                try
                {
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
            AbortCapture();

            IsScanning = true;
            IsRestart = false;
            IsKeypadReady = true;

            if (!Greenbit.CanScanObject(ScannableObject))
            {
                throw new InvalidOperationException($"This scanner cannot capture {ScannableObject}");
            }

            Greenbit.StartAcquisition(ScannableObject, AcquisitionOptions.RealtimePreview, _acquisitionCallbackFunction);
        }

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
                if (errorCode != ErrorCodes.OPERATION_OK)
                {
                    return 1;
                }

                string[] messages = ErrorMessages.GetDiagnostics((int)diagnosticMessage);
                OnStatusMessage(messages.FirstOrDefault());

                switch (acquisitionEvent)
                {
                    case AcquisitionEvents.PREVIEW_PHASE_END:
                        PreviewPhaseEnd();
                        break;
                    case AcquisitionEvents.FRAME_VALID:
                        ValidFrameAcquired(diagnosticMessage, framePtr, width, height);
                        break;
                    case AcquisitionEvents.FRAME_RELEASED:
                        AcquisitionEnd(eventInfo, diagnosticMessage, framePtr, width, height);
                        break;
                    case AcquisitionEvents.ACQUISITION_ERROR:
                        AcquisitionError();
                        break;
                    case AcquisitionEvents.SCANNER_STARTED:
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
            AbortCapture();
        }

        private void AcquisitionEnd(CapturedEventInfo eventInfo, DiagnosticMessage diagnostic, IntPtr framePtr, int width, int height)
        {
            if (framePtr == IntPtr.Zero)
            {
                return;
            }

            if (eventInfo.HasFlag(CapturedEventInfo.FRAME_EMPTY))
            {
                return;
            }

            if (!CheckForError((int)diagnostic))
            {
                RestartTimer(true);
                return;
            }

            var size = new Size(width, height);
            byte[] bytes = CopyImage(framePtr, size);

            GreenbitDll.CheckForError(GreenbitDll.ImageFinalization(bytes));

            var args = new FingerprintCaptureEventArgs
            {
                CaptureType = FingerPosition,
                RawImageData = bytes,
                Size = size
            };

            OnImageCaptured(args);

            RestartTimer(args.Cancel);
        }

        private void ValidFrameAcquired(DiagnosticMessage diagnostic, IntPtr framePtr, int width, int height)
        {
            if (framePtr == IntPtr.Zero)
            {
                return;
            }

            if (FingerPosition.IsFlat())
            {
                if (diagnostic.HasFlag(DiagnosticMessage.SCANNER_FAILURE)
                    || diagnostic.HasFlag(DiagnosticMessage.FINGER_OUT_OF_REGION_TOP)
                    || diagnostic.HasFlag(DiagnosticMessage.FINGER_OUT_OF_REGION_LEFT)
                    || diagnostic.HasFlag(DiagnosticMessage.EXTERNAL_LIGHT)
                    || diagnostic.HasFlag(DiagnosticMessage.SCANNER_SURFACE_NOTNORMAL)
                    || diagnostic.HasFlag(DiagnosticMessage.TOO_NARROW_ROLL))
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
            Beep?.Success();
        }

        private void RestartTimer(bool retry)
        {
            _retrySameFinger = retry;
            _timer.Change(500, -1);
        }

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
            if (IsScanning)
            {
                Greenbit.StopAcquisition();
                IsScanning = false;
            }
        }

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

        private ScannableObject ScannableObject => GetScannableObject(FingerPosition);

        public static ScannableObject GetScannableObject(FingerPosition fingerPosition)
        {
            switch (fingerPosition)
            {
                case FingerPosition.RightThumbRolled:
                    return ScannableObject.ROLL_RIGHT_THUMB;
                case FingerPosition.RightIndexRolled:
                    return ScannableObject.ROLL_RIGHT_INDEX;
                case FingerPosition.RightMiddleRolled:
                    return ScannableObject.ROLL_RIGHT_MIDDLE;
                case FingerPosition.RightRingRolled:
                    return ScannableObject.ROLL_RIGHT_RING;
                case FingerPosition.RightLittleRolled:
                    return ScannableObject.ROLL_RIGHT_PINKY;
                case FingerPosition.LeftThumbRolled:
                    return ScannableObject.ROLL_LEFT_THUMB;
                case FingerPosition.LeftIndexRolled:
                    return ScannableObject.ROLL_LEFT_INDEX;
                case FingerPosition.LeftMiddleRolled:
                    return ScannableObject.ROLL_LEFT_MIDDLE;
                case FingerPosition.LeftRingRolled:
                    return ScannableObject.ROLL_LEFT_RING;
                case FingerPosition.LeftLittleRolled:
                    return ScannableObject.ROLL_LEFT_PINKY;
                case FingerPosition.RightThumbFlat:
                    return ScannableObject.FLAT_RIGHT_THUMB_FLAT;
                case FingerPosition.LeftThumbFlat:
                    return ScannableObject.FLAT_LEFT_THUMB_FLAT;
                case FingerPosition.RightFourFingers:
                    return ScannableObject.FLAT_FOUR_HAND_RIGHT_HAND;
                case FingerPosition.LeftFourFingers:
                    return ScannableObject.FOUR_FINGERS;
                case FingerPosition.BothThumbs:
                    return ScannableObject.TWO_THUMB;
                case FingerPosition.SingleFingerFlat:
                    return ScannableObject.FLAT_LEFT_RIGHT_INDEX_FLAT;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        public static ImageTypes GetImageType(ScannableObject scannableObject)
        {
            switch (scannableObject)
            {
                case ScannableObject.ROLL_RIGHT_THUMB:
                case ScannableObject.ROLL_RIGHT_INDEX:
                case ScannableObject.ROLL_RIGHT_MIDDLE:
                case ScannableObject.ROLL_RIGHT_RING:
                case ScannableObject.ROLL_RIGHT_PINKY:
                case ScannableObject.ROLL_LEFT_THUMB:
                case ScannableObject.ROLL_LEFT_INDEX:
                case ScannableObject.ROLL_LEFT_MIDDLE:
                case ScannableObject.ROLL_LEFT_RING:
                case ScannableObject.ROLL_LEFT_PINKY:
                    return ImageTypes.ISO_KDSP;
                case ScannableObject.FLAT_RIGHT_THUMB_FLAT:
                case ScannableObject.FLAT_LEFT_RIGHT_INDEX_FLAT:
                case ScannableObject.FLAT_LEFT_RIGHT_MIDDLE_RING_FLAT:
                case ScannableObject.FLAT_RIGHT_RING:
                case ScannableObject.FLAT_RIGHT_PINKY:
                case ScannableObject.FLAT_LEFT_THUMB_FLAT:
                case ScannableObject.FLAT_LEFT_THUMB_AND_INDEX:
                case ScannableObject.FLAT_LEFT_RING_AND_MIDDLE_FINGER:
                case ScannableObject.FLAT_LEFT_RING:
                case ScannableObject.FLAT_LEFT_LITTLE:
                    return ImageTypes.ISO_KDFP;
                case ScannableObject.FOUR_FINGERS:
                    return ImageTypes.IDENTY;
                case ScannableObject.FLAT_FOUR_HAND_RIGHT_HAND:
                    return ImageTypes.IDENTY_RIGHT;
                case ScannableObject.TWO_THUMB:
                case ScannableObject.FLAT_TWO_INDEX_ROLL:
                    return ImageTypes.IFVV;
                case ScannableObject.FLAT_LOWER_HALF_PALM:
                    return ImageTypes.PD;
                case ScannableObject.FLAT_UPPER_HALF_PALM:
                    return ImageTypes.PU;
                case ScannableObject.OPEN_PALM_RIGHT:
                    return ImageTypes.DEN05P;
                case ScannableObject.OPEN_PALM_LEFT:
                    return ImageTypes.DEN04P;
                default:
                    return 0;
            }
        }
    }
}
