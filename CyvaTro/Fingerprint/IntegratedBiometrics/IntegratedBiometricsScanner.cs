/*
 * Drives an Integrated Biometrics fingerprint scanner through the IntegratedBiometricsSdk wrapper.
 * Initialize registers the device-count and init-progress callbacks and starts the SDK,
 * InitializeWindow registers the capture callbacks against the host window, and StartCapture
 * begins an acquisition whose SDK image type is derived from FingerPosition. The SDK reports back
 * through the OnEvent_ handlers, which update lights, beeps, quality scores and segment overlays.
 * OnEvent_ResultImageEx turns the final image into a row-flipped byte array, raises
 * OnImageCaptured, and arms a one-shot timer whose Callback either restarts the same finger or
 * moves to the next. Subclasses supply DeviceType, the Beep/Lights/Overlays/ErrorMessages helpers
 * and optionally a StitchSegmentsIntoSlap override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using IBscanUltimate.DLL;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.IntegratedBiometrics.Enums;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;

namespace CyvaTro.Fingerprint.IntegratedBiometrics
{
    [Export(typeof(FingercyvaTroner))]
    public abstract class IntegratedBiometricsScanner : FingercyvaTronerWindowHost
    {
        /// <summary>
        /// Static, so one lock object is shared by every scanner instance; it serializes the platen
        /// and complete-acquisition handlers.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// One-shot timer armed by RestartTimer; it is created with -1 due time and period, so it
        /// stays stopped until a capture result arms it.
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// These delegates are created once and held in fields so they stay reachable while the
        /// native library holds them; RegisterCallback is always given these same instances.
        /// </summary>
        private readonly IBSU_Callback _callbackDeviceCommunicationBreak;
        private readonly IBSU_CallbackFingerCount _callbackFingerCount;
        private readonly IBSU_CallbackFingerQuality _callbackFingerQuality;
        private readonly IBSU_CallbackDeviceCount _callbackDeviceCount;
        private readonly IBSU_CallbackInitProgress _callbackInitProgress;
        private readonly IBSU_CallbackTakingAcquisition _callbackTakingAcquisition;
        private readonly IBSU_CallbackCompleteAcquisition _callbackCompleteAcquisition;
        private readonly IBSU_CallbackClearPlatenAtCapture _callbackClearPlaten;
        private readonly IBSU_CallbackResultImageEx _callbackResultImageEx;
        private int _deviceCount;
        /// <summary>
        /// Written by RestartTimer and read by Callback on the timer thread: true restarts the same
        /// finger, false advances to the next one.
        /// </summary>
        private bool _retrySameFinger;

        [ImportingConstructor]
        protected IntegratedBiometricsScanner()
        {
            ScannerSdk = new IntegratedBiometricsSdk();
            _callbackDeviceCommunicationBreak = OnEvent_DeviceCommunicationBreak;
            _callbackFingerCount = OnEvent_FingerCount;
            _callbackFingerQuality = OnEvent_FingerQuality;
            _callbackDeviceCount = OnEvent_DeviceCount;
            _callbackInitProgress = OnEvent_InitProgress;
            _callbackTakingAcquisition = OnEvent_TakingAcquisition;
            _callbackCompleteAcquisition = OnEvent_CompleteAcquisition;
            _callbackClearPlaten = OnEvent_ClearPlaten;
            _callbackResultImageEx = OnEvent_ResultImageEx;

            _timer = new Timer(Callback, null, -1, -1);
        }

        protected IntegratedBiometricsSdk ScannerSdk { get; }

        /// <summary>
        /// False when the SDK is not initialized, when the device type it reports differs from this
        /// subclass's DeviceType, or when either SDK call throws any exception.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                try
                {
                    if (!ScannerSdk.IsInitialized)
                    {
                        return false;
                    }
                    return ScannerSdk.GetDeviceType() == DeviceType;
                }
                catch
                {
                    return false;
                }
            }
        }

        public abstract string DeviceType { get; }

        public override void UpdateSize()
        {
            // Scales the host size to pixels, e.g. Width 400 with ScaleX 1.5 gives 600; the int
            // casts truncate fractions for the client window, while the overlays get the
            // untruncated values.
            var width = Width * ScaleX;
            var height = Height * ScaleY;
            ScannerSdk.CreateClientWindow(HostHwnd, new Rectangle(0, 0, (int)width, (int)height));
            Overlays.Initialize(new SizeF((float)width, (float)height));
        }

        public override bool PartialInitialize()
        {
            return Initialize();
        }

        public override bool Initialize()
        {
            OnStatusMessage("Scanner Initializing");

            // Registered before ScannerSdk.Initialize runs, so device-count and progress events
            // raised during initialization already have handlers; these two pass IntPtr.Zero
            // rather than the host window.
            ScannerSdk.RegisterCallback(IBSU_Events.DEVICE_COUNT, _callbackDeviceCount, IntPtr.Zero);
            ScannerSdk.RegisterCallback(IBSU_Events.INIT_PROGRESS, _callbackInitProgress, IntPtr.Zero);
            var initialized = ScannerSdk.Initialize();

            // Success also requires the product name of device 0 (Model) to equal DeviceType, so
            // e.g. a Kojak instance reports failure for a device with any other product name.
            if (initialized && DeviceType != Model)
            {
                initialized = false;
            }
            return initialized;
        }

        public override void InitializeWindow()
        {
            base.InitializeWindow();

            // The capture callbacks are bound to HostHwnd, which is why they are registered here
            // after the window exists instead of in Initialize.
            ScannerSdk.RegisterCallback(IBSU_Events.DEVICE_COMM_BREAK, _callbackDeviceCommunicationBreak, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.TAKING_ACQUISITION, _callbackTakingAcquisition, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.COMPLETE_ACQUISITION, _callbackCompleteAcquisition, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.RESULT_IMAGE_EX, _callbackResultImageEx, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.FINGER_COUNT, _callbackFingerCount, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.FINGER_QUALITY, _callbackFingerQuality, HostHwnd);
            ScannerSdk.RegisterCallback(IBSU_Events.CLEAR_PLATEN_AT_CAPTURE, _callbackClearPlaten, HostHwnd);

            // The SDK receives the background colour as a string holding the Win32 COLORREF
            // integer for white.
            ScannerSdk.SetWindowProperty(IBSU_ClientWindowPropertyId.BACKGROUND_COLOR, ColorTranslator.ToWin32(Color.White).ToString());
            ScannerSdk.SetWindowProperty(IBSU_ClientWindowPropertyId.ROLL_GUIDE_LINE, true);
        }

        /// <summary>
        /// Releases every event registered by Initialize and InitializeWindow; subclasses call this
        /// first and then release their own key-button event.
        /// </summary>
        public override void Dispose()
        {
            ScannerSdk.ReleaseCallback(IBSU_Events.INIT_PROGRESS);
            ScannerSdk.ReleaseCallback(IBSU_Events.DEVICE_COUNT);
            ScannerSdk.ReleaseCallback(IBSU_Events.DEVICE_COMM_BREAK);
            ScannerSdk.ReleaseCallback(IBSU_Events.TAKING_ACQUISITION);
            ScannerSdk.ReleaseCallback(IBSU_Events.COMPLETE_ACQUISITION);
            ScannerSdk.ReleaseCallback(IBSU_Events.RESULT_IMAGE_EX);
            ScannerSdk.ReleaseCallback(IBSU_Events.FINGER_COUNT);
            ScannerSdk.ReleaseCallback(IBSU_Events.FINGER_QUALITY);
            ScannerSdk.ReleaseCallback(IBSU_Events.CLEAR_PLATEN_AT_CAPTURE);
        }

        public override string Make => "Integrated Biometrics";
        /// <summary>
        /// Model and SerialNo always query device index 0, so with several devices attached only
        /// the first one is described.
        /// </summary>
        public override string  Model => ScannerSdk.GetDeviceDescription(0).productName;
        public override string SerialNo => ScannerSdk.GetDeviceDescription(0).serialNumber;
        public override string Version => ScannerSdk.GetVersion().Product;

        /// <summary>
        /// Initializes the SDK before reading the serial of device 0 and returns null if either
        /// step throws; the initialization result is not checked.
        /// </summary>
        public override string GetLicenseKey()
        {
            try
            {
                ScannerSdk.Initialize();
                return SerialNo;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Clears old segment overlays and resets the scanning flags before starting; Callback also
        /// comes here for retries, and ImageType is evaluated against the FingerPosition current at
        /// that moment.
        /// </summary>
        public override void StartCapture()
        {
            Overlays.ClearSegments();
            IsScanning = true;
            IsRestart = false;
            IsKeypadReady = true;

            ScannerSdk.Start(ImageType, 3u);
        }

        /// <summary>
        /// Flat-finger mode always gives a single flat finger; four-finger slaps choose flat
        /// 4/3/2/1 from the expected digit count (e.g. PlainRightFour with 3 expected digits gives
        /// FlatThreeFingers); thumb pairs and two-finger positions accept only 1 or 2; single plain
        /// thumbs are flat; every other position is rolled. A digit count outside the listed values
        /// yields ImageType.None.
        /// </summary>
        protected CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType ImageType
        {
            get
            {
                if (IsFlatFinger)
                {
                    return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatSingleFinger;
                }
                switch (FingerPosition)
                {
                    case FingerPosition.PlainRightFour:
                    case FingerPosition.PlainLeftFour:
                        var digits = Annotations.GetExpectedDigits(FingerPosition);
                        switch (digits)
                        {
                            case 4:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatFourFingers;
                            case 3:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatThreeFingers;
                            case 2:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatTwoFingers;
                            case 1:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatSingleFinger;
                            default:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.None;
                        }
                    case FingerPosition.PlainBothThumbs:
                    case FingerPosition.PlainRightIndexMiddle:
                    case FingerPosition.PlainRightRingLittle:
                    case FingerPosition.PlainLeftIndexMiddle:
                    case FingerPosition.PlainLeftRingLittle:
                        switch (Annotations.GetExpectedDigits(FingerPosition))
                        {
                            case 1:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatSingleFinger;
                            case 2:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatTwoFingers;
                            default:
                                return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.None;
                        }
                    case FingerPosition.PlainRightThumb:
                    case FingerPosition.PlainLeftThumb:
                        return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.FlatSingleFinger;
                    default:
                        return CyvaTro.Libraries.IntegratedBiometrics.Enums.ImageType.RolledSingleFinger;
                }
            }
        }

        /// <summary>
        /// Does nothing unless a scan is in progress; otherwise turns the lights off for an unknown
        /// position and asks the SDK to cancel, leaving IsScanning unchanged.
        /// </summary>
        public override void AbortCapture()
        {
            if (!IsScanning)
            {
                return;
            }
            Lights.Show(FingerPosition.Unknown, FingerColor.None, false);
            ScannerSdk.CancelCapture();
        }

        /// <summary>
        /// Closes the devices, clears lights and overlays, then marks the scanner as neither
        /// scanning nor initialized.
        /// </summary>
        public override void CloseAllDevices()
        {
            ScannerSdk.CloseAllDevices();
            Lights.Clear();
            Overlays.Clear();
            IsScanning = false;
            IsInitialized = false;
        }

        /// <summary>
        /// Calibration is a no-op for these devices.
        /// </summary>
        public override void Calibrate()
        {
        }

        public int DeviceCount { get => _deviceCount; set => SetProperty(ref _deviceCount, value); }

        private void OnEvent_DeviceCount(int value, IntPtr pContext)
        {
            // Stored through the DeviceCount property so the assignment goes through SetProperty.
            DeviceCount = value;
        }

        /// <summary>
        /// Forwards each percent; at 100 the status line is cleared with null, otherwise it shows
        /// the value, e.g. 40 gives "** Scanner Event: Init Progress (40)".
        /// </summary>
        private void OnEvent_InitProgress(int deviceIndex, IntPtr pContext, int percent)
        {
            OnInitializationProgress(percent);
            if (percent == 100)
            {
                OnStatusMessage(null);
            }
            else
            {
                OnStatusMessage($"** Scanner Event: Init Progress ({percent})");
            }
        }

        private void OnEvent_DeviceCommunicationBreak(int deviceIndex, IntPtr pContext)
        {
            // Nothing to react to
        }

        private void OnEvent_FingerCount(int deviceHandle, IntPtr context, IBSU_FingerCountState fingerCountState)
        {
            // Ring colour for the current position: yellow when the SDK reports NON_FINGER, blue
            // for every other finger-count state.
            var ringColor = FingerColor.Blue;
            if (fingerCountState == IBSU_FingerCountState.NON_FINGER)
            {
                ringColor = FingerColor.Yellow;
            }

            Lights.Show(FingerPosition, ringColor, true);
        }

        /// <summary>
        /// Copies qualityArrayCount native ints into managed memory, then assigns scores per
        /// finger. Four-finger slaps map one entry per finger, in reverse for the left hand (entry
        /// 0 is LeftLittle, entry 3 LeftIndex). Two-finger positions and both thumbs split the
        /// array into halves through LeftQuality and RightQuality, and any other position takes
        /// entry 0. The four-finger and two-finger cases index up to entry 3, so they need at least
        /// four entries.
        /// </summary>
        private void OnEvent_FingerQuality(int deviceHandle, IntPtr pContext, IntPtr pQualityArray, int qualityArrayCount)
        {
            var qualityArray = new int[qualityArrayCount];
            Marshal.Copy(pQualityArray, qualityArray, 0, qualityArrayCount);
            switch (FingerPosition)
            {
                case FingerPosition.PlainRightFour:
                    OnImageQuality(FingerPosition.RightIndex, (NfiqQualityScore)qualityArray[0]);
                    OnImageQuality(FingerPosition.RightMiddle, (NfiqQualityScore)qualityArray[1]);
                    OnImageQuality(FingerPosition.RightRing, (NfiqQualityScore)qualityArray[2]);
                    OnImageQuality(FingerPosition.RightLittle, (NfiqQualityScore)qualityArray[3]);
                    break;
                case FingerPosition.PlainRightIndexMiddle:
                    OnImageQuality(FingerPosition.RightIndex, LeftQuality(qualityArray));
                    OnImageQuality(FingerPosition.RightMiddle, RightQuality(qualityArray));
                    break;
                case FingerPosition.PlainRightRingLittle:
                    OnImageQuality(FingerPosition.RightRing, LeftQuality(qualityArray));
                    OnImageQuality(FingerPosition.RightLittle, RightQuality(qualityArray));
                    break;
                case FingerPosition.PlainLeftFour:
                    OnImageQuality(FingerPosition.LeftIndex, (NfiqQualityScore)qualityArray[3]);
                    OnImageQuality(FingerPosition.LeftMiddle, (NfiqQualityScore)qualityArray[2]);
                    OnImageQuality(FingerPosition.LeftRing, (NfiqQualityScore)qualityArray[1]);
                    OnImageQuality(FingerPosition.LeftLittle, (NfiqQualityScore)qualityArray[0]);
                    break;
                case FingerPosition.PlainLeftIndexMiddle:
                    OnImageQuality(FingerPosition.LeftIndex, LeftQuality(qualityArray));
                    OnImageQuality(FingerPosition.LeftMiddle, RightQuality(qualityArray));
                    break;
                case FingerPosition.PlainLeftRingLittle:
                    OnImageQuality(FingerPosition.LeftRing, LeftQuality(qualityArray));
                    OnImageQuality(FingerPosition.LeftLittle, RightQuality(qualityArray));
                    break;
                case FingerPosition.PlainBothThumbs:
                    OnImageQuality(FingerPosition.PlainLeftThumb, LeftQuality(qualityArray));
                    OnImageQuality(FingerPosition.PlainRightThumb, RightQuality(qualityArray));
                    break;
                default:
                    OnImageQuality(FingerPosition, (NfiqQualityScore)qualityArray[0]);
                    break;
            }
        }

        /// <summary>
        /// Sums entries 0 and 1 and casts the total to NfiqQualityScore; e.g. {2, 0, 0, 3} gives 2
        /// here and 3 from RightQuality.
        /// </summary>
        private NfiqQualityScore LeftQuality(IReadOnlyList<int> array)
        {
            return (NfiqQualityScore)(array[0] + array[1]);
        }

        private NfiqQualityScore RightQuality(IReadOnlyList<int> array)
        {
            return (NfiqQualityScore)(array[2] + array[3]);
        }

        private void OnEvent_TakingAcquisition(int deviceHandle, IntPtr pContext, IBSU_ImageType imageType)
        {
            // Not used
        }

        /// <summary>
        /// Reports true while the SDK says the platen still has fingers on it, under the shared
        /// lock.
        /// </summary>
        private void OnEvent_ClearPlaten(int deviceHandle, IntPtr pContext, IBSU_PlatenState platenState)
        {
            lock (Lock)
            {
                OnPlatenState(platenState == IBSU_PlatenState.HAS_FINGERS);
            }
        }

        /// <summary>
        /// A rolled capture only gets Beep.Ok here because its Success beep comes from
        /// OnEvent_ResultImageEx; other image types beep Success now and redraw the client window.
        /// </summary>
        private void OnEvent_CompleteAcquisition(int deviceHandle, IntPtr pContext, IBSU_ImageType imageType)
        {
            lock (Lock)
            {
                if (imageType == IBSU_ImageType.ROLL_SINGLE_FINGER)
                {
                    Beep.Ok();
                }
                else
                {
                    Beep.Success();
                    ScannerSdk.RedrawClientWindow();
                }
            }
        }

        private void OnEvent_ResultImageEx(int deviceHandle, IntPtr pContext, int imageStatus, IBSU_ImageData image, IBSU_ImageType imageType, int detectedFingerCount, int segmentCount, IntPtr segmentImageArray, IntPtr segmentPositionArray)
        {
            // Lights turn green and segment outlines are drawn before the status is checked, so a
            // failed result still shows its segments.
            Lights.Show(FingerPosition, FingerColor.Green, false);
            ShowSegments(segmentPositionArray, segmentCount);
            if (imageStatus >= 0 && imageType == IBSU_ImageType.ROLL_SINGLE_FINGER)
            {
                Beep.Success();
            }
            // A negative status ends handling here with no timer armed, so neither a retry nor a
            // next-finger step follows from this result.
            if (imageStatus < 0)
            {
                return;
            }

            // Segments are extracted for the position before the stitching hook, which may then
            // replace image and size and change FingerPosition, the value the switch below reads.
            var segmentImages = ScannerSdk.GetSegments(FingerPosition, segmentPositionArray, segmentImageArray, segmentCount);

            var size = new Size((int)image.Width, (int)image.Height);
            StitchSegmentsIntoSlap(ref image, ref size, ref segmentImages);

            // The flipped copy is taken from the possibly stitched image buffer, before
            // CheckForError decides whether the result is kept.
            var data = CopyAndFlipImage(image.Buffer, size);

            // A status rejected by CheckForError arms the timer to retry the same finger.
            if (!CheckForError(imageStatus))
            {
                RestartTimer(true);
                return;
            }

            Overlays.ClearSegments();
            IsScanning = false;
            // Two-finger positions raise no capture event and go straight to the next finger;
            // after Watson's stitching a finished pair arrives here as PlainRightFour or
            // PlainLeftFour and takes the default branch instead.
            switch (FingerPosition)
            {
                case FingerPosition.PlainRightIndexMiddle:
                case FingerPosition.PlainRightRingLittle:
                case FingerPosition.PlainLeftIndexMiddle:
                case FingerPosition.PlainLeftRingLittle:
                    RestartTimer(false);
                    return;
                default:
                    var args = new FingerprintCaptureEventArgs
                    {
                        CaptureType = FingerPosition,
                        RawImageData = data,
                        Size = size
                    };
                    OnImageCaptured(args);
                    // A handler that sets args.Cancel makes the timer retry the same finger;
                    // otherwise capture moves on.
                    RestartTimer(args.Cancel);
                    break;
            }
        }

        /// <summary>
        /// Stores the retry choice and fires Callback once after 500 ms; a second call before it
        /// fires replaces both the choice and the due time.
        /// </summary>
        private void RestartTimer(bool retry)
        {
            _retrySameFinger = retry;
            _timer.Change(500, -1);
        }

        /// <summary>
        /// Runs on a thread-pool thread from the timer, not on the thread that handled the result.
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

        /// <summary>
        /// Hook for scanners that capture a slap in parts; the base version leaves image, size and
        /// segments unchanged.
        /// </summary>
        protected virtual void StitchSegmentsIntoSlap(ref IBSU_ImageData image, ref Size imageSize, ref FingerprintSegment[] fingerprintSegments)
        {
            // Nothing to do here
        }

        /// <summary>
        /// Reads segmentCount IBSU_SegmentPosition structs laid out back to back in native memory,
        /// entry i at the base pointer plus i times the struct size, and passes their four corners
        /// to the overlays as quadrangles; a count of zero shows an empty list.
        /// </summary>
        private void ShowSegments(IntPtr segmentPositionArray, int segmentCount)
        {
            var list = new List<Quadrangle>();
            for (var i = 0; i < segmentCount; i++)
            {
                var segmentPosition = Marshal.PtrToStructure<IBSU_SegmentPosition>(segmentPositionArray + (Marshal.SizeOf(typeof(IBSU_SegmentPosition)) * i));
                list.Add(new Quadrangle((int)segmentPosition.x1, (int)segmentPosition.y1, (int)segmentPosition.x2, (int)segmentPosition.y2, (int)segmentPosition.x3, (int)segmentPosition.y3, (int)segmentPosition.x4, (int)segmentPosition.y4));
            }

            Overlays.ShowSegments(list);
        }

        /// <summary>
        /// Treats the buffer as one byte per pixel with rows exactly Width bytes apart and writes
        /// them in reverse row order; e.g. with Height 3, source row 0 lands in row 2 and row 2 in
        /// row 0.
        /// </summary>
        private byte[] CopyAndFlipImage(IntPtr image, Size size)
        {
            var data = new byte[size.Width * size.Height];
            for (var row = 0; row < size.Height; row++)
            {
                var rev = size.Height - 1 - row;
                Marshal.Copy(image + row * size.Width, data, rev * size.Width, size.Width);
            }
            return data;
        }

        protected override void OnGoBack()
        {
            // The Ok beep plays before the base go-back handling runs.
            Beep.Ok();

            base.OnGoBack();
        }
    }
}
