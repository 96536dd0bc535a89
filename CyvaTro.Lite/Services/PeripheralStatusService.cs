/*
 * Sets four indicator statuses (internet, camera, fingerprint scanner, printer) from live checks,
 * for callers to read after each refresh. The only entry point, UpdateStatusIndicatorsAsync,
 * awaits the internet heartbeat first and then runs the three device checks on the calling thread.
 * Dependencies come from the MEF container through property imports. Failed or throwing checks
 * become Error, and the printer can also be NotApplicable.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Views.Shared.Content;
using CyvaTro.Photograph.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.UI;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;

namespace CyvaTro.Lite.Services
{
    [Export(typeof(PeripheralStatusService))]
    public class PeripheralStatusService : IPeripheralStatusService
    {
        private IWebCam _webcam;
        private FingercyvaTroner _scanner;

        [Import]
        private IAppStore AppStore { get; set; }

        [Import]
        private IWebCameraFactory CameraFactory { get; set; }

        [Import]
        private IFingercyvaTronerFactory FingercyvaTronerFactory { get; set; }

        [Import]
        private IApiService ApiService { get; set; }

        [Import]
        private CardPrintSettings CardPrintSettings { get; set; }

        public IndicatorStatus InternetStatus { get; set; }
        public IndicatorStatus CameraStatus { get; set; }
        public IndicatorStatus ScannerStatus { get; set; }
        public IndicatorStatus PrinterStatus { get; set; }

        /// <summary>
        /// Imports are filled only when MEF.Container exists; without it every imported property
        /// stays null, and the later checks then rely on that state.
        /// </summary>
        public PeripheralStatusService()
        {
            var container = MEF.Container;
            if (container == null) return;
            container.SatisfyImportsOnce(this);
        }

        /// <summary>
        /// Each call overwrites all four properties. The device checks run only after the heartbeat
        /// call has finished, whether it succeeded or threw.
        /// </summary>
        public async Task UpdateStatusIndicatorsAsync()
        {
            await UpdateInternetStatusAsync();

            UpdateCameraStatus();
            UpdateScannerStatus();
            UpdatePrinterStatus();
        }

        private async Task UpdateInternetStatusAsync()
        {
            try
            {
                // Any exception from the heartbeat request, such as a network failure, lands in
                // the catch and shows as Error, the same as a false heartbeat.
                var heartbeat = await ApiService.GetHeartbeat();

                if (heartbeat)
                    InternetStatus = IndicatorStatus.Success;
                else
                    InternetStatus = IndicatorStatus.Error;
            }
            catch
            {
                InternetStatus = IndicatorStatus.Error;
            }
        }

        private void UpdateCameraStatus()
        {
            _webcam = CameraFactory?.WebCamera;
            CameraStatus = _webcam != null ? IndicatorStatus.Success : IndicatorStatus.Error;
        }

        private void UpdateScannerStatus()
        {
            // A fresh scanner is created on every refresh. A null scanner or IsConnected being
            // false both give Error.
            _scanner = FingercyvaTronerFactory.Create(false);
            ScannerStatus = (_scanner?.IsConnected ?? false) ? IndicatorStatus.Success : IndicatorStatus.Error;
        }

        private void UpdatePrinterStatus()
        {
            try
            {
                // When capabilities are missing, or the device does not offer the Printer service,
                // the printer is not checked at all and shows NotApplicable instead of Error.
                if (AppStore.Capabilities == null || !AppStore.Capabilities.Contains(global::CyvaTro.Contracts.Enums.DeviceServices.Printer))
                {
                    PrinterStatus = IndicatorStatus.NotApplicable;
                    return;
                }

                // A null default printer makes IsConnected return false, so the status becomes
                // Error. Any exception from the WMI query is caught below.
                PrinterStatus = PrintingService.IsConnected(CardPrintSettings?.DefaultPrinter) ? IndicatorStatus.Success : IndicatorStatus.Error;
            }
            catch
            {
                PrinterStatus = IndicatorStatus.Error;
            }
        }
    }
}
