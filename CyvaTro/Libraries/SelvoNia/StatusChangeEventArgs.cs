using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a device status change.
    /// </summary>
    public class StatusChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Both statuses are stored as given. Nothing requires them to differ.
        /// </summary>
        internal StatusChangeEventArgs(DeviceStatus status, DeviceStatus previousStatus)
        {
            Status = status;
            PreviousStatus = previousStatus;
        }

        /// <summary>
        /// Gets the device status.
        /// </summary>
        /// <value>The status.</value>
        public DeviceStatus Status { get; }
        /// <summary>
        /// Gets the previous device status.
        /// </summary>
        /// <value>The status.</value>
        public DeviceStatus PreviousStatus { get; }
    }
}
