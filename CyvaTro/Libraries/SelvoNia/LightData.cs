using System;
using System.Collections.Generic;

using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains data about a device's light usage.
    /// </summary>
    public class LightData
    {
        #region Instance Variables

        private readonly IntPtr handle;
        /// <summary>
        /// This is a local mirror of light usage per DeviceHour. Reads come only from here, never
        /// from the device.
        /// </summary>
        private readonly Dictionary<DeviceHour, int> usage = new Dictionary<DeviceHour, int>();

        #endregion

        #region Constructors

        internal LightData(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// SetValue upserts. A duplicate DeviceHour overwrites the earlier value instead of
        /// throwing.
        /// </summary>
        internal void SetValue(DeviceHour deviceHour, int value)
        {
            lock (usage)
            {
                if (usage.ContainsKey(deviceHour))
                    usage[deviceHour] = value;
                else
                    usage.Add(deviceHour, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the device's usage data.
        /// </summary>
        /// <exception cref="System.OutOfMemoryException">Thrown if insufficient memory to complete the request.</exception>
        public void Clear()
        {
            try
            {
                // The native data is cleared first. If that throws, the local cache is left
                // untouched. Only the Light category is cleared.
                LiveScanExternals.DeviceClearUsageData(handle, UsageCategory.Light);
            }
            catch (DeviceNotOpenException)
            {
                throw;
            }
            catch (InvalidDeviceException e)
            {
                // Both InvalidDeviceException and NotInitializedException are reported to callers
                // as a disposed device.
                throw new ObjectDisposedException(Resources.StrDeviceDisposed, e);
            }
            catch (NotInitializedException e)
            {
                throw new ObjectDisposedException(Resources.StrDeviceDisposed, e);
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (LibraryErrorException)
            {
                throw;
            }

            lock (usage)
            {
                usage.Clear();
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the amount of time (in seconds) that device has had lights in the specified mode turned on.
        /// </summary>
        /// <value>The value.</value>
        /// <exception cref="System.ObjectDisposedException">Thrown when the <see cref="LightData"/> is disposed.</exception>
        /// <exception cref="System.OutOfMemoryException">Thrown if there is not enough memory to complete the request.</exception>
        public int this[DeviceHour deviceHour]
        {
            get
            {
                lock (usage)
                {
                    // A DeviceHour that was never set reads as 0 rather than throwing.
                    return usage.ContainsKey(deviceHour) ? usage[deviceHour] : 0;
                }
            }
            set
            {
                try
                {
                    // The device is written before the cache. A rejected value never reaches the
                    // cache.
                    LiveScanExternals.DeviceSetUsageData(handle, deviceHour, value);
                }
                catch (DeviceNotOpenException)
                {
                    throw;
                }
                catch (InvalidDeviceException e)
                {
                    throw new ObjectDisposedException(Resources.StrDeviceDisposed, e);
                }
                catch (NotInitializedException e)
                {
                    throw new ObjectDisposedException(Resources.StrDeviceDisposed, e);
                }
                catch (OutOfMemoryException)
                {
                    throw;
                }
                catch (ArgumentException)
                {
                    throw;
                }
                catch (LibraryErrorException)
                {
                    throw;
                }
                // This is reached only after the native call succeeded.
                SetValue(deviceHour, value);
            }
        }
        #endregion
    }
}
