using System.Drawing;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains arguments for the CaptureEnd event.
    /// </summary>
    public class CaptureEndEventArgs : ImageEventArgs
    {
        private System.TimeSpan schemaResetDelay;

        /// <summary>
        /// Image handles, segmentation, size and resolution go to ImageEventArgs. Only the schema
        /// state and reset delay are held here.
        /// </summary>
        internal CaptureEndEventArgs(nint bitmapHandle, nint rawData, SegmentationResult segmentationResult, SchemaState schemaState, System.TimeSpan schemaResetDelay, Size imageSize, int resolution)
            : base(bitmapHandle, rawData, segmentationResult, imageSize, resolution)
        {
            this.SchemaState = schemaState;
            this.schemaResetDelay = schemaResetDelay;
        }

        /// <summary>
        /// Gets the height of the full capture image.
        /// </summary>
        [System.Obsolete("Use ImageSize.Height instead.")]
        public int Height => ImageSize.Height;

        /// <summary>
        /// Gets or sets the schema reset delay.
        /// </summary>
        public System.TimeSpan SchemaResetDelay
        {
            // Unlike the base image data, the schema values have public setters, so an event
            // handler may change them.
            get
            {
                return this.schemaResetDelay;
            }

            set
            {
                this.schemaResetDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets the State of the SfxSchema
        /// </summary>
        public SchemaState SchemaState { get; set; }

        /// <summary>
        /// Gets the width of the full capture image.
        /// </summary>
        [System.Obsolete("Use ImageSize.Width instead.")]
        public int Width => ImageSize.Width;
    }
}
