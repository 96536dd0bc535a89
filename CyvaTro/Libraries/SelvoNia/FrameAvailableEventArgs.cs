using System;
using System.Collections.Generic;
using System.Drawing;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides information on a new IDENTICAL frame.
    /// </summary>
    public class FrameAvailableEventArgs : ImageEventArgs
    {
        #region Instance Variables

        /// <summary>
        /// Only stillTimeRequired can be changed after construction, through its setter. The other
        /// three are fixed once the constructor has run.
        /// </summary>
        private TimeSpan frameTime;
        private TimeSpan processingTime;
        private TimeSpan stillTime;
        private TimeSpan stillTimeRequired;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameAvailableEventArgs"/> class.
        /// </summary>
        /// <param name="bitmapHandle">The bitmap handle.</param>
        /// <param name="rawData">The raw data.</param>
        /// <param name="segmentationResult">The segmentation result.</param>
        /// <param name="dataPresent">The data present.</param>
        /// <param name="schemaState">State of the schema.</param>
        /// <param name="exteriorPoints">The exterior points.</param>
        /// <param name="interiorPoints">The interior points.</param>
        /// <param name="rollStart">The roll start.</param>
        /// <param name="rollCurrent">The roll current.</param>
        /// <param name="rollCanCaptureAt">The roll can capture point at.</param>
        /// <param name="rollDirection">The roll direction.</param>
        /// <param name="enoughRollData">If true, there is enough roll data.</param>
        /// <param name="imageSize">Size of the image.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="frameTime">The frame time.</param>
        /// <param name="processingTime">The processing time.</param>
        /// <param name="stillTime">The still time.</param>
        /// <param name="stillTimeRequired">The still time required.</param>
        internal FrameAvailableEventArgs(IntPtr bitmapHandle, IntPtr rawData, SegmentationResult segmentationResult, DataPresent dataPresent, SchemaState schemaState, IEnumerable<Point> exteriorPoints, IEnumerable<Point> interiorPoints, int rollStart, int rollCurrent, int rollCanCaptureAt, RollDirection rollDirection, bool enoughRollData, Size imageSize, int resolution, int frameTime, int processingTime, int stillTime, int stillTimeRequired)
            : base(bitmapHandle, rawData, segmentationResult, imageSize, resolution)
        {
            // The base constructor has already run, so Image is built from bitmapHandle before any
            // of these assignments.
            DataPresent = dataPresent;
            // RollData takes its arguments in a different order from this constructor: direction
            // first, then start, current, can-capture-at, enough-data and the two point sets. Keep
            // this mapping when reordering parameters in either place. The obsolete roll
            // properties read through RollData, so they always agree with it.
            RollData = new RollData(rollDirection, rollStart, rollCurrent, rollCanCaptureAt, enoughRollData, exteriorPoints, interiorPoints);

            // Native times arrive as whole milliseconds. For example, 1500 becomes a TimeSpan of
            // 1.5 seconds. Negative values are not rejected and produce negative spans.
            this.frameTime = TimeSpan.FromMilliseconds(frameTime);
            this.processingTime = TimeSpan.FromMilliseconds(processingTime);
            this.stillTime = TimeSpan.FromMilliseconds(stillTime);
            this.stillTimeRequired = TimeSpan.FromMilliseconds(stillTimeRequired);
            // SchemaState has a public setter, so a handler can replace the value stored here.
            SchemaState = schemaState;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to cancel the capture.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets a value indicating the type of data present in the frame.
        /// </summary>
        /// <value>The data present.</value>
        public DataPresent DataPresent { get; }

        /// <summary>
        /// If true, rolling data is available for use.
        /// </summary>
        [Obsolete("Use RollData.EnoughData instead.")]
        public bool EnoughRollData => RollData.EnoughData;

        /// <summary>
        /// Gets how long it took to capture the frame.
        /// </summary>
        /// <value>The frame time.</value>
        public TimeSpan FrameTime
        {
            get { return frameTime; }
        }

        /// <summary>
        /// No longer supported. Use ImageSize.Height instead.
        /// </summary>
        /// <value>The height of the image.</value>
        [Obsolete("Use ImageSize.Height instead.")]
        public int Height => ImageSize.Height;

        /// <summary>
        /// Gets how long it took to process the frame.
        /// </summary>
        /// <value>The processing time.</value>
        public TimeSpan ProcessingTime
        {
            get { return processingTime; }
        }

        /// <summary>
        /// Defines the screen position where capturing rolling data is allowed.
        /// </summary>
        [Obsolete("Use RollData.CanCaptureAtPosition instead.")]
        public int RollCanCaptureAt => RollData.CanCaptureAtPosition;

        /// <summary>
        /// Returns the current location for the roll.
        /// </summary>
        [Obsolete("Use RollData.CurrentPosition instead.")]
        public int RollCurrent => RollData.CurrentPosition;

        /// <summary>
        /// Defines the roll direction.
        /// </summary>
        [Obsolete("Use RollData.Direction instead.")]
        public RollDirection RollDirection => RollData.Direction;

        /// <summary>
        /// Defines the starting position for a roll.
        /// </summary>
        [Obsolete("Use RollData.StartPosition instead.")]
        public int RollStart => RollData.StartPosition;

        /// <summary>
        /// Gets the roll data.
        /// </summary>
        /// <value>The roll data.</value>
        public RollData RollData { get; }

        /// <summary>
        /// Gets or sets the schema state for IDENTICAL BLACK platen devices.
        /// </summary>
        /// <value>The state of the schema.</value>
        public SchemaState SchemaState { get; set; }

        /// <summary>
        /// Gets how long the fingers have been still.
        /// </summary>
        /// <value>The still time.</value>
        public TimeSpan StillTime
        {
            get { return stillTime; }
        }

        /// <summary>
        /// Gets or sets how long the fingers need to be still before the capture completes.
        /// </summary>
        /// <value>The still time required.</value>
        public TimeSpan StillTimeRequired
        {
            get { return stillTimeRequired; }
            // A handler can change the required still time for this frame. StillTime itself stays
            // read-only.
            set { stillTimeRequired = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to trigger the capture (even if stability has not yet been reached).
        /// </summary>
        /// <value><c>true</c> if trigger; otherwise, <c>false</c>.</value>
        public bool Trigger { get; set; }

        /// <summary>
        /// No longer supported. Use ImageSize.Width instead.
        /// </summary>
        /// <value>The width of the image.</value>
        [Obsolete("Use ImageSize.Width instead.")]
        public int Width => ImageSize.Width;

        #endregion
    }
}
