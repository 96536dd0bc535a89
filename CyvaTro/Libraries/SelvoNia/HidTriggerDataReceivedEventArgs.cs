using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a new HID trigger state.
    /// </summary>
    public class HidTriggerDataReceivedEventArgs : EventArgs
    {
        #region Instance Variables
        private readonly List<byte> data;
        #endregion

        internal HidTriggerDataReceivedEventArgs(HidTriggerState state, IEnumerable<byte> data)
        {
            State = state;
            // The bytes are copied, so later changes to the source do not show up in Data. A null
            // sequence makes the List constructor throw. Handlers can overwrite State.
            this.data = new List<byte>(data);
        }

        /// <summary>
        /// Gets or sets the HID trigger state.
        /// </summary>
        /// <value>The state.</value>
        public HidTriggerState State { get; set; }

        /// <summary>
        /// Gets the HID raw data.
        /// </summary>
        /// <value>The raw hid data.</value>
        public ReadOnlyCollection<byte> Data => data.AsReadOnly();
    }
}
