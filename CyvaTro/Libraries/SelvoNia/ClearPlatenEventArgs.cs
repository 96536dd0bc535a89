using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains arguments for the ClearPlaten event.
    /// </summary>
    public class ClearPlatenEventArgs : EventArgs
    {
        /// <summary>
        /// Cancel starts false, and a handler sets it to true to cancel the event.
        /// </summary>
        internal ClearPlatenEventArgs() : base()
        {
        }

        /// <summary>
        /// Gets or sets a value to determine if the event should be canceled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
