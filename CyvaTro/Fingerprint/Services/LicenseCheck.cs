/*
 * Validates the scanner's license for a serial number, updating the license once when validation
 * fails, and then applies station settings fetched for that serial. The parameterless
 * InitializeAsync reads the serial from the scanner factory, while the overload takes it as an
 * argument. CheckScannerAsync wraps the overload and handles a LicenseException by logging it,
 * showing an error, saving the open EFTS file and shutting the application down.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Exceptions;
using CyvaTro.UI.Services;

namespace CyvaTro.Fingerprint.Services
{
    [Export(typeof(ILicenseCheck))]
    public class LicenseCheck : ILicenseCheck
    {
        private readonly ILicenseService _licenseService;
        private readonly IFingercyvaTronerFactory _scannerFactory;
        private readonly IMessageBox _messageBox;
        private readonly IEventWriter _eventWriter;
        private readonly IEftsFileInfo _eftsFileInfo;
        private readonly IPreInitialization _preInitialization;

        [ImportingConstructor]
        public LicenseCheck(
            ILicenseService licenseService,
            IFingercyvaTronerFactory scannerFactory,
            IMessageBox messageBox,
            IEventWriter eventWriter,
            IEftsFileInfo eftsFileInfo,
            IPreInitialization preInitialization)
        {
            _licenseService = licenseService;
            _scannerFactory = scannerFactory;
            _messageBox = messageBox;
            _eventWriter = eventWriter;
            _eftsFileInfo = eftsFileInfo;
            _preInitialization = preInitialization;
        }

        /// <summary>
        /// Evaluated on each read, so a file opened or closed after construction is taken into
        /// account.
        /// </summary>
        private bool _eftsFileAvailable => _eftsFileInfo.EftsFile != null;

        #region ILicenseCheck Implementation

        public async Task InitializeAsync()
        {
            string serialNo = _scannerFactory.GetSerialNo();

            // With no serial number, licensing and station setup are skipped without error.
            if (string.IsNullOrEmpty(serialNo))
            {
                return;
            }

            try
            {
                _licenseService.Validate(serialNo);
            }
            catch (LicenseException)
            {
                // A failed validation triggers one license update and a second validation. If that
                // also fails, its LicenseException reaches the caller.
                await _licenseService.UpdateLicenseAsync(serialNo);
                _licenseService.Validate(serialNo);
            }

            await PreInitializeAsync(serialNo);
        }

        public async Task InitializeAsync(string serialNo)
        {
            if (string.IsNullOrEmpty(serialNo))
            {
                return;
            }

            try
            {
                _licenseService.Validate(serialNo);
            }
            catch (LicenseException)
            {
                await _licenseService.UpdateLicenseAsync(serialNo);
                _licenseService.Validate(serialNo);
            }

            await PreInitializeAsync(serialNo);
        }

        public async Task<bool> CheckScannerAsync(string serialNo)
        {
            if(string.IsNullOrEmpty(serialNo))
            {
                return false;
            }
            
            try
            {
                // Only LicenseException is handled here; any other exception from initialization
                // propagates to the caller.
                await InitializeAsync(serialNo);

                return true;
            }
            catch (LicenseException exc)
            {
                _eventWriter.Write(exc, "A LicenseException occurred while scanning fingerprints", System.Diagnostics.EventLogEntryType.Error);

                string message = exc.Message + Environment.NewLine + Environment.NewLine;

                // The save notice appears only when a file is open, matching the conditional save
                // below.
                if (_eftsFileAvailable)
                {
                    message += $"Your file progress will be saved but the application will shut down.{Environment.NewLine}{Environment.NewLine}";
                }
                message += $"{Application.Current.Resources["TechnicalSupport"]}";

                _messageBox.ShowError(message, "License Exception");
                
                if (_eftsFileAvailable)
                {
                    // Saving comes before the shutdown, so the open file's progress is kept.
                    _eftsFileInfo.Save();
                }

                // Application.Current.Shutdown is invoked through the UI dispatcher because the
                // Application object must be used on its own thread.
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.Shutdown();
                }));

                return false;
            }
        }
        #endregion

        #region Private Functions

        private async Task PreInitializeAsync(string serialNo)
        {
            var result = await _licenseService.GetStationAsync(serialNo);

            // When no station is returned, the settings are left unchanged.
            if (result == null)
            {
                return;
            }

            _preInitialization.InitializeSettings(result);
        }

        #endregion
    }
}
