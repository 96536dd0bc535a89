using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains arguments for the ButtonUp event.
    /// </summary>
    public class ButtonUpEventArgs : EventArgs
    {
        // The amount of time that the button was held down
        private TimeSpan downTime;

        /// <summary>
        /// Provides initial values for the ButtonUpEventArgs.
        /// </summary>
        /// <param name="buttonType">
        /// Button that was released.
        /// </param>
        /// <param name="downTime">
        /// Amount of time the button was held down.
        /// </param>
        internal ButtonUpEventArgs(ButtonType buttonType, TimeSpan downTime)
        {
            // DownTime is supplied by the caller, not measured here. These args only carry it.
            this.ButtonType = buttonType;
            this.downTime = downTime;
        }

        /// <summary>
        /// Gets the type of button that was released.
        /// </summary>
        public ButtonType ButtonType { get; private set; }

        /// <summary>
        /// Gets the Button Down time.
        /// </summary>
        public TimeSpan DownTime
        {
            // Read-only for handlers because there is no setter, so every handler sees the value
            // as raised.
            get
            {
                return this.downTime;
            }
        }
    }
}
