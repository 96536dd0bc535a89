/*
 * Wraps the native live-scan library: it starts the library synchronously or asynchronously, fills
 * a device list by enumerating attached scanners, and then registers native callbacks so that
 * later device arrivals and HID trigger connection changes are raised as .NET events. The three
 * callback delegates are created once in the constructor and held in fields. The same instances
 * are therefore passed to every add and remove call, and they stay reachable for as long as the
 * manager does. The initialized flag is guarded by initializedLock, and the device and trigger
 * lists each use themselves as the lock object. Dispose releases the devices first, then
 * unregisters the callbacks and shuts the library down if it was initialized.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.SelvoNia
{
    public sealed class LiveScanManager : IDisposable
    {
        /// <summary>
        /// True once an Initialize overload has finished all its native calls. The async overloads
        /// also set it to true before the native start begins, and AsyncInitializeCompleteHandler
        /// resets it to false when the start fails.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// These delegates are handed to native code, so the removal in Dispose must pass the same
        /// instances that were registered.
        /// </summary>
        private readonly DeviceAddedEventCallback callbackDeviceAdded;
        private readonly HidTriggerConnectedChangeEventCallback callbackHidTriggerConnectedChange;
        private readonly InitializeEndCallback initializeEndCallback;
        /// <summary>
        /// Filled by EnumerateHandler during initialization and by DeviceAddedHandler afterwards.
        /// The list itself is the lock taken by every reader and writer.
        /// </summary>
        private readonly List<LiveScanDevice> liveScanDevices = [];
        private readonly List<HidTrigger> hidTriggers = [];
        /// <summary>
        /// Guards the initialized flag so that concurrent Initialize, InitializeAsync and Dispose
        /// calls do not both run the native start or shutdown.
        /// </summary>
        private readonly object initializedLock = new();

        /// <summary>
        /// Raised from the native completion callback, with a null exception on success.
        /// </summary>
        public event EventHandler<AsyncInitializeCompleteEventArgs>? AsyncInitializeComplete;
        /// <summary>
        /// Raised only for devices reported after initialization; devices found during the initial
        /// enumeration raise no event.
        /// </summary>
        public event EventHandler<EventArgs>? DevicesChange;
        public event EventHandler<HidTriggerConnectedChangeEventArgs>? HidTriggerConnectedChange;

        public LiveScanManager()
        {
            this.callbackDeviceAdded = new(this.DeviceAddedHandler);
            this.callbackHidTriggerConnectedChange = new(this.HidTriggerConnectedChangeHandler);
            this.initializeEndCallback = new(this.AsyncInitializeCompleteHandler);
        }

        /// <summary>
        /// The disposing flag is not consulted by Dispose(bool), so finalization runs the same
        /// device disposal and native shutdown as an explicit Dispose.
        /// </summary>
        ~LiveScanManager()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Devices are disposed and the list is emptied even when the library was never
            // initialized.
            lock (this.liveScanDevices)
            {
                foreach (LiveScanDevice liveScanDevice in this.liveScanDevices)
                {
                    liveScanDevice.Dispose();
                }
                this.liveScanDevices.Clear();
            }

            lock (this.initializedLock)
            {
                // A second Dispose, or a Dispose before any Initialize, stops here and skips the
                // native shutdown.
                if (!this.initialized)
                {
                    return;
                }

                // A failure to unregister the callbacks is swallowed, so that Uninitialize is
                // still attempted.
                try
                {
                    LiveScanExternals.RemoveEventHandlerDeviceAdded(this.callbackDeviceAdded);
                    LiveScanExternals.RemoveEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange);
                }
                catch (OutOfMemoryException) { }
                catch (LibraryErrorException) { }

                // If shutdown fails, both callbacks are registered again and the exception is
                // rethrown. The initialized flag stays true, but the device list has already been
                // cleared by this point.
                try
                {
                    LiveScanExternals.Uninitialize();
                }
                catch (InvalidOperationException)
                {
                    LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                    LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                    throw;
                }
                catch (OutOfMemoryException)
                {
                    LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                    LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                    throw;
                }
                catch (LibraryErrorException)
                {
                    LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                    LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                    throw;
                }

                this.initialized = false;
            }
        }

        /// <summary>
        /// Runs when the native asynchronous start finishes. The four failure codes each map to an
        /// exception and clear the flag. Any other code is treated as success, and the handler then
        /// does the same enumeration and callback registration as the synchronous Initialize. The
        /// event is raised in every case.
        /// </summary>
        private void AsyncInitializeCompleteHandler(ResultCode resultCode, IntPtr data)
        {
            Exception? exception;
            if (resultCode == ResultCode.LibraryNotFound)
            {
                this.initialized = false;
                exception = new LibraryNotFoundException(LiveScanExternals.GetLastErrorText(false));
            }
            else if (resultCode == ResultCode.Sse2NotSupported)
            {
                this.initialized = false;
                exception = new Sse2NotSupportedException(LiveScanExternals.GetLastErrorText(false));
            }
            else if (resultCode == ResultCode.OutOfMemory)
            {
                this.initialized = false;
                exception = new OutOfMemoryException(Resources.StrInsufficientMemory);
            }
            else if (resultCode == ResultCode.LibraryError)
            {
                this.initialized = false;
                exception = new LibraryErrorException(Resources.StrLibraryError);
            }
            else
            {
                // Enumeration and registration can also fail here. In that case the exception is
                // carried in the event arguments rather than thrown into native code.
                try
                {
                    LiveScanExternals.EnumerateLiveScanDevices(this.EnumerateHandler, IntPtr.Zero);
                    LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                    LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                    exception = null;
                }
                catch (OutOfMemoryException e)
                {
                    this.initialized = false;
                    exception = e;
                }
                catch (LibraryErrorException e)
                {
                    this.initialized = false;
                    exception = e;
                }
            }

            this.OnAsyncInitializeComplete(new AsyncInitializeCompleteEventArgs(exception));
        }

        /// <summary>
        /// Copies the native device record into a managed NativeDeviceInformation object, builds
        /// the public identification from it, and wraps the native handle in a new LiveScanDevice.
        /// </summary>
        private void DeviceAddedHandler(IntPtr args, IntPtr data)
        {
            NativeDeviceInformation nativeDeviceIdentification = new();
            Marshal.PtrToStructure(args, nativeDeviceIdentification);
            DeviceIdentification deviceIdentification = new(
                nativeDeviceIdentification.LiveScanType,
                nativeDeviceIdentification.Make,
                nativeDeviceIdentification.ManufactureDate,
                nativeDeviceIdentification.Model,
                nativeDeviceIdentification.SerialNumber,
                nativeDeviceIdentification.SupportedOnPlatform);
            LiveScanDevice liveScanDevice = new(deviceIdentification, nativeDeviceIdentification.Handle);
            lock (this.liveScanDevices)
            {
                this.liveScanDevices.Add(liveScanDevice);
            }
            // The event is raised after the lock is released, so handlers that read Devices do not
            // contend with this method's own lock.
            this.OnDevicesChange(EventArgs.Empty);
        }

        /// <summary>
        /// Builds devices the same way as DeviceAddedHandler but raises no event. The cancel flag
        /// is never set, so native enumeration visits every device.
        /// </summary>
        private void EnumerateHandler(IntPtr device, IntPtr data, ref bool cancel)
        {
            NativeDeviceInformation nativeDeviceIdentification = new();
            Marshal.PtrToStructure(device, nativeDeviceIdentification);
            DeviceIdentification deviceIdentification = new(
                nativeDeviceIdentification.LiveScanType,
                nativeDeviceIdentification.Make,
                nativeDeviceIdentification.ManufactureDate,
                nativeDeviceIdentification.Model,
                nativeDeviceIdentification.SerialNumber,
                nativeDeviceIdentification.SupportedOnPlatform);
            LiveScanDevice liveScanDevice = new(deviceIdentification, nativeDeviceIdentification.Handle);
            lock (this.liveScanDevices)
            {
                this.liveScanDevices.Add(liveScanDevice);
            }
        }

        /// <summary>
        /// A new HidTrigger is created for each notification. It is not added to hidTriggers, so it
        /// is not the same object that AddHidTrigger returned.
        /// </summary>
        private void HidTriggerConnectedChangeHandler(IntPtr args, IntPtr data)
        {
            NativeHidTriggerConnectedChangeEventArgs nativeHidTriggerConnectedChangeEventArgs = new();
            Marshal.PtrToStructure(args, nativeHidTriggerConnectedChangeEventArgs);
            this.OnHidTriggerConnectedChange(new HidTriggerConnectedChangeEventArgs(new HidTrigger(nativeHidTriggerConnectedChangeEventArgs.Handle, nativeHidTriggerConnectedChangeEventArgs.ProductId, nativeHidTriggerConnectedChangeEventArgs.VendorId)));
        }

        private void OnAsyncInitializeComplete(AsyncInitializeCompleteEventArgs e)
        {
            this.AsyncInitializeComplete?.Invoke(this, e);
        }

        private void OnDevicesChange(EventArgs e)
        {
            this.DevicesChange?.Invoke(this, e);
        }

        private void OnHidTriggerConnectedChange(HidTriggerConnectedChangeEventArgs e)
        {
            this.HidTriggerConnectedChange?.Invoke(this, e);
        }

        /// <summary>
        /// Registers a trigger that the native side matches against fixed pressed and released
        /// data. The returned handle is wrapped and tracked in hidTriggers.
        /// </summary>
        public HidTrigger AddHidTrigger(int productId, int vendorId, int pressedData, int releasedData, int dataSize)
        {
            HidTrigger hidTrigger = new(LiveScanExternals.AddHidTrigger(productId, vendorId, pressedData, releasedData, dataSize), productId, vendorId);
            lock (this.hidTriggers)
            {
                this.hidTriggers.Add(hidTrigger);
            }
            return hidTrigger;
        }

        /// <summary>
        /// The CustomHidTrigger is built before registration so that its DataCallback exists to
        /// pass to native code. Its Handle is set only after the native call returns.
        /// </summary>
        public CustomHidTrigger AddHidTrigger(int productId, int vendorId)
        {
            CustomHidTrigger customHidTrigger = new(productId, vendorId);
            IntPtr hidTriggerHandle = LiveScanExternals.AddHidTrigger(productId, vendorId, customHidTrigger.DataCallback, IntPtr.Zero);
            customHidTrigger.Handle = hidTriggerHandle;
            lock (this.hidTriggers)
            {
                this.hidTriggers.Add(customHidTrigger);
            }
            return customHidTrigger;
        }

        /// <summary>
        /// Returns a <see cref="LiveScanDevice"/> object that matches the specified identification,
        /// or NULL if the specified scanner is not found.
        /// </summary>
        /// <param name="identification">The identification to search for.</param>
        /// <returns>A <see cref="LiveScanDevice"/> object that matches the specified identification,
        /// or NULL if the specified scanner is not found.</returns>
        public LiveScanDevice? Device(DeviceIdentification identification)
        {
            // A linear scan that returns the first device whose identification is Equal to the
            // argument.
            lock (this.liveScanDevices)
            {
                foreach (LiveScanDevice liveScanDevice in this.liveScanDevices)
                {
                    if (liveScanDevice.Identification.Equals(identification))
                    {
                        return liveScanDevice;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first item in the Devices collection, or NULL if the collection contains no elements.
        /// </summary>
        /// <returns>The first element in the Devices collection, or null if the collection is empty.</returns>
        public LiveScanDevice? FirstDevice()
        {
            lock (this.liveScanDevices)
            {
                return this.liveScanDevices.Count > 0 ? this.liveScanDevices[0] : null;
            }
        }

        /// <summary>
        /// Reports false instead of throwing when the library is not initialized, is out of memory
        /// or returns a library error.
        /// </summary>
        public bool HidTriggerConnected()
        {
            try
            {
                return LiveScanExternals.HidTriggerConnected();
            }
            catch (NotInitializedException)
            {
                return false;
            }
            catch (OutOfMemoryException)
            {
                return false;
            }
            catch (LibraryErrorException)
            {
                return false;
            }
        }

        /// <summary>
        /// The flag is set only after all four native calls return. An exception leaves it false,
        /// so a later call tries the whole sequence again.
        /// </summary>
        public void Initialize()
        {
            lock (this.initializedLock)
            {
                if (this.initialized)
                {
                    return;
                }

                // Devices are enumerated before the DeviceAdded callback is registered.
                LiveScanExternals.Initialize();
                LiveScanExternals.EnumerateLiveScanDevices(this.EnumerateHandler, IntPtr.Zero);
                LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                this.initialized = true;
            }
        }

        /// <summary>
        /// Same sequence as Initialize(), with the exception and device-status versions passed to
        /// the native start.
        /// </summary>
        public void Initialize(ExceptionVersion exceptionVersion,
                               DeviceStatusVersion deviceStatusVersion)
        {
            lock (this.initializedLock)
            {
                if (this.initialized)
                {
                    return;
                }

                LiveScanExternals.Initialize(exceptionVersion, deviceStatusVersion);
                LiveScanExternals.EnumerateLiveScanDevices(this.EnumerateHandler, IntPtr.Zero);
                LiveScanExternals.AddEventHandlerDeviceAdded(this.callbackDeviceAdded, IntPtr.Zero);
                LiveScanExternals.AddEventHandlerHidTriggerConnectedChange(this.callbackHidTriggerConnectedChange, IntPtr.Zero);
                this.initialized = true;
            }
        }

        /// <summary>
        /// The flag is set before the native start so that repeated calls return early while the
        /// start is pending. On failure the completion handler clears it again.
        /// </summary>
        public void InitializeAsync()
        {
            lock (this.initializedLock)
            {
                if (this.initialized)
                {
                    return;
                }

                this.initialized = true;
                LiveScanExternals.Initialize(this.initializeEndCallback, IntPtr.Zero);
            }
        }

        public void InitializeAsync(ExceptionVersion exceptionVersion,
                                    DeviceStatusVersion deviceStatusVersion)
        {
            lock (this.initializedLock)
            {
                if (this.initialized)
                {
                    return;
                }

                this.initialized = true;
                LiveScanExternals.Initialize(exceptionVersion, deviceStatusVersion, this.initializeEndCallback, IntPtr.Zero);
            }
        }

        /// <summary>
        /// A null argument is ignored. Native errors for an invalid handle or an uninitialized
        /// library are swallowed, so the trigger is still removed from the tracked list.
        /// </summary>
        public void RemoveHidTrigger(HidTrigger hidTrigger)
        {
            if (hidTrigger is not null)
            {
                try
                {
                    LiveScanExternals.RemoveHidTrigger(hidTrigger.Handle);
                }
                catch (InvalidDeviceException) { }
                catch (NotInitializedException) { }

                lock (this.hidTriggers)
                {
                    _ = this.hidTriggers.Remove(hidTrigger);
                }
            }
        }

        /// <summary>
        /// Returns a read-only wrapper around a copy taken under the lock, so later additions do
        /// not appear in a collection that was already returned.
        /// </summary>
        public ReadOnlyCollection<LiveScanDevice> Devices
        {
            get
            {
                lock (this.liveScanDevices)
                {
                    return new List<LiveScanDevice>(this.liveScanDevices).AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Returns a snapshot copied under the lock, the same way as Devices.
        /// </summary>
        public ReadOnlyCollection<HidTrigger> HidTriggers
        {
            get
            {
                lock (hidTriggers)
                {
                    return new List<HidTrigger>(this.hidTriggers).AsReadOnly();
                }
            }
        }

        public bool Initialized
        {
            get
            {
                lock (this.initializedLock)
                {
                    return this.initialized;
                }
            }
        }
    }
}
