using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains user interface options for the device.
    /// </summary>
    public class DeviceOptions
    {
        /// <summary>
        /// Every property reads or writes the native device on each access. Nothing is cached here,
        /// so two reads return whatever the device reports at the time.
        /// </summary>
        private readonly IntPtr deviceHandle;

        /// <summary>
        /// This object never releases the handle. It only passes it to each native call.
        /// </summary>
        internal DeviceOptions(IntPtr deviceHandle)
        {
            this.deviceHandle = deviceHandle;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not virtualized installation folders
        /// are allowed to update the calibration files in
        /// %ProgramData\IdentiFinger International\Calibration Files\  (Windows Vista,
        /// Windows 7 or later). Due to security restrictions, virtualized applications are
        /// not allowed to write to this location even when running with elevated privileges.
        /// 
        /// Most applications should keep this value as False.
        /// </summary>
        public bool AllowVirtualizedCalibrationFolder
        {
            get
            {
                // In every accessor of this class, InvalidDeviceException and
                // NotInitializedException become ObjectDisposedException with the original kept as
                // the inner exception. All other exceptions propagate unchanged.
                try
                {
                    return LiveScanExternals.DeviceGetAllowVirtualizedCalibrationFolder(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // The value goes to the native call as is, and this wrapper adds no checks.
                    LiveScanExternals.DeviceSetAllowVirtualizedCalibrationFolder(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device should begin to capture fingerprints when there is movement on the platen.
        /// </summary>
        public bool AutoTrigger
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetAutoTriggerEnabled(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Switches automatic capture on platen movement. Per the summaries,
                    // AutoTriggerStillTime applies only while this is enabled.
                    LiveScanExternals.DeviceSetAutoTriggerEnabled(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="T:System.TimeSpan" /> value indicating the length of time that the imaging area of the platen must not
        /// be touched prior to acquisition of a print when the device is in auto-trigger mode. If the finger position changes during this time,
        /// the platen still clear timer restarts. This setting is applicable when the print trigger is set to automatic (<see cref="M:CyvaTro.Libraries.SelvoNia.LiveScanDevice.SetAutoTriggerEnabled(System.Boolean)" />).
        /// </summary>
        public TimeSpan AutoTriggerStillTime
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetAutoTriggerStillTime(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // No range check is made here. A zero or negative TimeSpan reaches the native
                    // call unchanged, and any rejection comes from there.
                    LiveScanExternals.DeviceSetAutoTriggerStillTime(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that selects the strategy for attempting to maximize the device frame rate.
        /// </summary>
        public BandwidthControlMode BandwidthControl
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetBandwidthControlMode(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Forwarded without validation. An undefined value cast from an int reaches
                    // the native call as is.
                    LiveScanExternals.DeviceSetBandwidthControlMode(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the buttons on the device are enabled.
        /// </summary>
        public bool ButtonsEnabled
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetButtonsEnabled(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Takes effect on the device, not on this object; no local copy exists to
                    // restore from.
                    LiveScanExternals.DeviceSetButtonsEnabled(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to calculate (true) or transfer (false) data from Pattern Memory.
        /// Works only in conjunction with Pattern Memory.
        /// </summary>
        public bool CalculateDataPresent
        {
            get
            {
                try
                {
                    // Per its summary, this is meaningful only together with Pattern Memory. The
                    // getter still returns the device's value regardless.
                    return LiveScanExternals.DeviceGetCalculateDataPresent(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    LiveScanExternals.DeviceSetCalculateDataPresent(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates if HID triggers from PF USB IIS are enabled (true)
        /// or disabled. Only applies to FastFlick 300 and devices.
        /// </summary>
        public bool HidTriggers
        {
            get
            {
                try
                {
                    // Per its summary, only some devices use this setting. The call is made the
                    // same way for any device.
                    return LiveScanExternals.DeviceGetHidTriggerEnabled(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    LiveScanExternals.DeviceSetHidTriggerEnabled(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a  value indicating whether or not to keep the device light on after session close.
        /// </summary>
        public bool KeepLightOn
        {
            get
            {
                try
                {
                    // The setting applies after the session closes, so its effect is not visible
                    // before then.
                    return LiveScanExternals.DeviceGetKeepLightOn(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    LiveScanExternals.DeviceSetKeepLightOn(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the allowable variance (100 = 1%) in platen frame intensity to achieve a clear platen (enables live scan device reconnection).
        /// </summary>
        public double PlatenClearThreshold
        {
            get
            {
                try
                {
                    // On this scale 100 means 1%, so 250 allows a 2.5% variance in frame intensity
                    // and 50 allows 0.5%.
                    return LiveScanExternals.DeviceGetPlatenClearThreshold(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Passed as a double with no range check. A negative or very large value
                    // reaches the native call unchanged.
                    LiveScanExternals.DeviceSetPlatenClearThreshold(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device roll motor is constrained to roll in a downward (away from the opposing edge
        /// of the fingerprint platen) direction. This will allow for faster scan speeds on high speed live scan devices. The operator must
        /// roll from the top of the print area to the bottom edge of the platen. Failure to do so may result in operator injury and incomplete
        /// image capture.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the roll motor is constrained to roll in one direction only (away from the opposing edge of the fingerprint platen); otherwise, <c>false</c>.
        /// </value>
        public bool RollOneWay
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetRollOneWay(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // True limits the roll motor to one direction. Per its summary, operators must
                    // then roll from the top of the print area to the bottom edge.
                    LiveScanExternals.DeviceSetRollOneWay(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating which speed the device used to optimize the acquisition performance.
        /// </summary>
        public SlapSpeed SlapSpeed
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetSlapSpeed(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Forwarded as is, and the enum value is not validated here.
                    LiveScanExternals.DeviceSetSlapSpeed(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to splice a multiple-exposure print image
        /// together into a single fingerprint image. See documentation for more information.
        /// </summary>
        /// <value>
        ///   <c>true</c> if splicing is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool SplicerEnabled
        {
            get
            {
                try
                {
                    return LiveScanExternals.DeviceGetSplicerEnabled(this.deviceHandle);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }

            set
            {
                try
                {
                    // Written straight to the device, and this wrapper keeps no local state for
                    // splicing.
                    LiveScanExternals.DeviceSetSplicerEnabled(this.deviceHandle, value);
                }
                catch (InvalidDeviceException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
                catch (NotInitializedException ex)
                {
                    throw new ObjectDisposedException(Properties.Resources.StrDeviceDisposed, ex);
                }
            }
        }
    }
}
