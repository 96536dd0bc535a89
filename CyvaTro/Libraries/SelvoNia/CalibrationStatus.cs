namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Describes if the scanner needs calibration and if calibration is recommended.
    /// </summary>
    public class CalibrationStatus
    {
        /// <summary>
        /// Both flags are set once here and never change. They are independent, so both, either or
        /// neither may be true.
        /// </summary>
        internal CalibrationStatus(bool calibrationRequired, bool calibrationRecommended)
        {
            this.CalibrationRequired = calibrationRequired;
            this.CalibrationRecommended = calibrationRecommended;
        }

        /// <summary>
        /// Gets a value that shows if the scanner must be calibrated.
        /// </summary>
        /// <value>
        /// <c>true</c> if the scanner must be calibrated; otherwise, <c>false</c>.
        /// </value>
        public bool CalibrationRequired
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value that shows if the scanner should be calibrated.
        /// </summary>
        /// <value>
        /// <c>true</c> if the scanner should be calibrated; otherwise, <c>false</c>.
        /// </value>
        public bool CalibrationRecommended
        {
            get;
            private set;
        }
    }
}
