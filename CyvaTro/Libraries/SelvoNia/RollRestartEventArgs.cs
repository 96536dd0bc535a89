using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on the start of a new rolling data capture.
    /// </summary>
    public class RollRestartEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RollRestartEventArgs"/> class.
        /// </summary>
        /// <param name="restartType">Type of the restart.</param>
        /// <param name="isManualTrigger">if set to <c>true</c> [is manual trigger].</param>
        internal RollRestartEventArgs(RollRestartType restartType, bool isManualTrigger)
        {
            // These two values are fixed. Cancel starts false and is the only property a handler
            // can set to stop the capture.
            RestartType = restartType;
            IsManualTrigger = isManualTrigger;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to cancel the capture.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }
        /// <summary>
        /// Gets a value indicating whether the restart was manually triggered.
        /// </summary>
        /// <value><c>true</c> if is manual trigger; otherwise, <c>false</c>.</value>
        public bool IsManualTrigger { get; }

        /// <summary>
        /// Gets the type of the roll restart.
        /// </summary>
        /// <value>The type of the restart.</value>
        public RollRestartType RestartType { get; }

        #endregion

    }
}
