using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a HID trigger change in connected state.
    /// </summary>
    public class HidTriggerConnectedChangeEventArgs : EventArgs
    {
        /// <summary>
        /// The same HidTrigger instance is passed through. Reading its Connected queries the live
        /// state.
        /// </summary>
        internal HidTriggerConnectedChangeEventArgs(HidTrigger hidTrigger)
        {
            HidTrigger = hidTrigger;
        }

        /// <summary>
        /// Gets the HID trigger.
        /// </summary>
        /// <value>The HID trigger.</value>
        public HidTrigger HidTrigger { get; }
    }
}
