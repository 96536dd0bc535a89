/*
 * Contract for a scanner session: initialize, start asynchronous capture or calibration, and stop
 * with AbortCapture or CloseAllDevices. The start tasks carry no result. Captured fingerprints,
 * signatures, errors, initialization and finishing arrive as events instead.
 * IsCalibrationSupported and CanScanCard say which operations apply, and RelayOnly and IsMitreTest
 * are settable modes.
 */
using System;
using System.Threading.Tasks;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IScanBase : IDisposable
    {
        void Initialize();

        Task StartCaptureAsync();
        Task StartCalibrationAsync();
        void AbortCapture();
        void CloseAllDevices();

        bool IsScanning { get; }
        bool IsCalibrationSupported { get; }
        bool CanScanCard { get; }
        bool IsMitreTest { get; set; }
        bool RelayOnly { get; set; }

        /// <summary>
        /// Nullable, so the scanner may have no target position.
        /// </summary>
        FingerPosition? Position { get; set; }
        CardScanLayout CardScanLayout { get; set; }
        MakeModelSerialNo MakeModelSerialNo { get; }

        event EventHandler<EventArgs> ScannerInitialized;
        event EventHandler<FingerprintCaptureEventArgs> ImageCaptured;
        event EventHandler<SignatureCaptureEventArgs> SignatureCaptured;
        event EventHandler<ErrorMessageEventArgs> ErrorMessage;
        event EventHandler<EventArgs> Finished;
    }
}
