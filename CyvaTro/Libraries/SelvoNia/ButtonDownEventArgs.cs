using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains arguments for the ButtonDown event.
    /// </summary>
    public class ButtonDownEventArgs : EventArgs
    {
        /// <summary>
        /// Created only inside the library. ButtonType cannot change after the event is raised.
        /// </summary>
        internal ButtonDownEventArgs(ButtonType buttonType)
            : base()
        {
            this.ButtonType = buttonType;
        }

        /// <summary>
        /// Gets the type of button that caused the event.
        /// </summary>
        public ButtonType ButtonType { get; private set; }
    }
}
