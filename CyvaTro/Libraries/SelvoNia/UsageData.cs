/*
 * Holds a device's usage counters, with a managed cache in front of the native store for the
 * device's handle. Reads come only from the cache. Writes and Clear first go to the native library
 * and update the cache only after that call succeeds. Native errors for an invalid device or an
 * uninitialized library are raised as ObjectDisposedException, and the other listed errors are
 * rethrown unchanged.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Collections.Generic;

namespace CyvaTro.Libraries.SelvoNia
{
    public class UsageData
    {
        private readonly IntPtr handle;
        private readonly Dictionary<Usage, int> usage = [];

        internal UsageData(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Updates only the cache, adding or overwriting the entry. Library code uses it to record
        /// values that are already stored natively.
        /// </summary>
        internal void SetValue(Usage deviceUsage, int value)
        {
            lock (this.usage)
            {
                if (this.usage.ContainsKey(deviceUsage))
                {
                    this.usage[deviceUsage] = value;
                }
                else
                {
                    this.usage.Add(deviceUsage, value);
                }
            }
        }

        /// <summary>
        /// Clears the Operations category natively, then empties the whole cache, including entries
        /// for usages of any other category.
        /// </summary>
        public void Clear()
        {
            try
            {
                LiveScanExternals.DeviceClearUsageData(this.handle, UsageCategory.Operations);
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
            catch (LibraryErrorException)
            {
                throw;
            }

            lock (this.usage)
            {
                this.usage.Clear();
            }
        }

        public int this[Usage deviceUsage]
        {
            get
            {
                lock (this.usage)
                {
                    // A usage that has never been set or loaded reads as 0 rather than throwing.
                    return this.usage.ContainsKey(deviceUsage) ? this.usage[deviceUsage] : 0;
                }
            }
            set
            {
                try
                {
                    // If the native write throws, the cached value is left unchanged.
                    LiveScanExternals.DeviceSetUsageData(this.handle, deviceUsage, value);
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

                this.SetValue(deviceUsage, value);
            }
        }
    }
}
