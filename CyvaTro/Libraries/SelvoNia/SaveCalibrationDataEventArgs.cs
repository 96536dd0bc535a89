using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides data on a calibration file that is automatically saved by the native layer.
    /// </summary>
    public class SaveCalibrationDataEventArgs : EventArgs
    {
        /// <summary>
        /// The array is kept by reference, not copied. Edits to its contents affect the caller's
        /// array. SaveFailed stays false and ErrorMessage null until a handler sets them.
        /// </summary>
        internal SaveCalibrationDataEventArgs(byte[] calibrationData, CalibrationDataReason reason)
        {
            CalibrationData = calibrationData;
            Reason = reason;
        }

        /// <summary>
        /// Gets the calibration data.
        /// </summary>
        /// <value>The calibration data.</value>
        public byte[] CalibrationData { get; }
        /// <summary>
        /// Gets or sets a value indicating whether the save attempt failed.
        /// </summary>
        /// <value><c>true</c> if save failed; otherwise, <c>false</c>.</value>
        public bool SaveFailed { get; set; }
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets the reason there is an automatic calibration data save issued.
        /// </summary>
        /// <value>The reason.</value>
        public CalibrationDataReason Reason { get; }
    }

}
