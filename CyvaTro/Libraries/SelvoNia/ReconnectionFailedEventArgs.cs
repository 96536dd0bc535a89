using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a reconnection failure.
    /// </summary>
    public class ReconnectionFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored unchanged. errorMessage is not checked and may be null or empty.
        /// </summary>
        internal ReconnectionFailedEventArgs(bool disconnected, string errorMessage)
        {
            Disconnected = disconnected;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// When true, connection with the device was lost.
        /// </summary>
        public bool Disconnected { get; }
        /// <summary>
        /// Gets the error message, if one could be determined or reported.
        /// </summary>
        public string ErrorMessage { get; }
    }
}
