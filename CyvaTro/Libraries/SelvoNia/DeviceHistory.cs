using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides read access to a summary of device use (e.g. amount of captures by a live scan device, usage data, certification status, etc.).
    /// </summary>
    public class DeviceHistory
    {
        private readonly IntPtr handle;

        /// <summary>
        /// Both data objects are built from the same handle before any Refresh, so they hold their
        /// initial values until Refresh fills them.
        /// </summary>
        internal DeviceHistory(IntPtr handle)
        {
            this.LightData = new LightData(handle);
            this.UsageData = new UsageData(handle);
            this.handle = handle;
        }

        /// <summary>
        /// Gets hour-by-hour information about the number of times the device was turned on or off.
        /// </summary>
        public LightData LightData { get; private set;}

        /// <summary>
        /// Gets statistical information about amount of time spent capturing prints of different types.
        /// </summary>
        public UsageData UsageData { get; private set; }

        /// <summary>
        /// Refreshes the device use data.
        /// </summary>
        public void Refresh()
        {
            // InvalidDeviceException and NotInitializedException from the native call surface as
            // ObjectDisposedException. The other caught exceptions propagate unchanged.
            int[] lightData;
            int[] usageData;

            try
            {
                LiveScanExternals.DeviceGetUsageData(
                    handle,
                    out lightData,
                    out usageData);
            }
            catch (DeviceNotOpenException)
            {
                throw;
            }
            catch (InvalidDeviceException ex)
            {
                throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
            }
            catch (NotInitializedException ex)
            {
                throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (LibraryErrorException)
            {
                throw;
            }

            // Parse out light data fist
            for (int hourIndex = 0; hourIndex <= 23; hourIndex++)
            {
                // Expects at least 24 hourly entries. A shorter array throws
                // IndexOutOfRangeException here.
                this.LightData.SetValue(
                    (DeviceHour)hourIndex,
                    lightData[hourIndex]);
            }

            // Final out the use types
            for (int useIndex = 0; useIndex <= 11; useIndex++)
            {
                // Expects at least 12 usage entries. If this loop throws, the light data has
                // already been updated, so the two sets can disagree.
                this.UsageData.SetValue(
                    (Usage)useIndex,
                    usageData[useIndex]);
            }
        }

        /// <summary>
        /// Saves changes to the device use data.
        /// </summary>
        public void Save()
        {
            // Uses the same mapping as Refresh: an invalid or uninitialized device becomes
            // ObjectDisposedException.
            try
            {
                LiveScanExternals.DeviceSaveUsageData(
                    this.handle);
            }
            catch (DeviceErrorException)
            {
                throw;
            }
            catch (DeviceNotConnectedException)
            {
                throw;
            }
            catch (DeviceNotOpenException)
            {
                throw;
            }
            catch (InvalidDeviceException ex)
            {
                throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
            }
            catch (NotInitializedException ex)
            {
                throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (LibraryErrorException)
            {
                throw;
            }
        }

    }
}
