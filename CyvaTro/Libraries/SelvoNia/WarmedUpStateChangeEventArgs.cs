using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a warming up state change.
    /// </summary>
    public class WarmedUpStateChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Both states are stored as given. Nothing requires them to differ.
        /// </summary>
        internal WarmedUpStateChangeEventArgs(WarmedUpState state, WarmedUpState previousState)
        {
            State = state;
            PreviousState = previousState;
        }

        /// <summary>
        /// Gets the warmed up state.
        /// </summary>
        /// <value>The state.</value>
        public WarmedUpState State { get; }
        /// <summary>
        /// Gets the previous warmed up state.
        /// </summary>
        /// <value>The state.</value>
        public WarmedUpState PreviousState { get; }
    }
}
