using System;
using System.Drawing;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains information for events that have an associated image.
    /// </summary>
    public class ImageEventArgs : EventArgs, IDisposable
    {
        #region Instance Variables

        private Size imageSize;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageEventArgs"/> class.
        /// </summary>
        /// <param name="bitmapHandle">The bitmap handle.</param>
        /// <param name="rawData">The raw data.</param>
        /// <param name="segmentationResult">The segmentation result.</param>
        /// <param name="imageSize">Size of the image.</param>
        /// <param name="resolution">The resolution.</param>
        protected ImageEventArgs(IntPtr bitmapHandle, IntPtr rawData, SegmentationResult segmentationResult, Size imageSize, int resolution)
        {
            // Create the image
            Image = Image.FromHbitmap(bitmapHandle);

            // This pointer is only stored. This class never frees it.
            RawData = rawData;
            SegmentationResult = segmentationResult;

            // Assume we should dispose of the image and segmentation
            DisposeImage = true;
            // Both flags start true. A handler sets one false to keep that object alive after
            // Dispose.
            DisposeSegmentationResult = true;

            this.imageSize = imageSize;
            Resolution = resolution;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unmanaged memory will be cleaned up.
        /// </summary>
        ~ImageEventArgs()
        {
            // Passing false releases nothing. Image and SegmentationResult are left to their own
            // finalizers.
            Dispose(false);
        }

        /// <summary>
        /// Releases the allocated resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Everything is already released, so the finalizer would have nothing left to do.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleanup the segmentation result
                if (DisposeSegmentationResult && SegmentationResult != null)
                {
                    SegmentationResult.Dispose();
                    // Clearing the reference makes repeated Dispose calls skip this block.
                    SegmentationResult = null;
                }
                // Cleanup the image
                if (DisposeImage && Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// If true, non-managed memory will be released automatically.
        /// </summary>
        public bool DisposeImage { get; set; }
        /// <summary>
        /// If true, non-managed memory will be released automatically.
        /// </summary>
        public bool DisposeSegmentationResult { get; set; }

        /// <summary>
        /// Gets the captured image.
        /// </summary>
        /// <value>The image data.</value>
        public Image Image { get; private set; }

        /// <summary>
        /// Gets the size of the capture image in pixels.
        /// </summary>
        /// <value>The image size.</value>
        public Size ImageSize
        {
            get { return imageSize; }
        }

        /// <summary>
        /// Gets the starting point of the unmanaged memory for the captured image.
        /// </summary>
        /// <value>The raw data.</value>
        public IntPtr RawData { get; }

        /// <summary>
        /// Gets the resolution of the image in pixels per inch (PPI).
        /// </summary>
        /// <value>The pixels per inch (PPI).</value>
        public int Resolution { get; }

        /// <summary>
        /// Gets the segmentation result.
        /// </summary>
        /// <value>The segmentation.</value>
        public SegmentationResult SegmentationResult { get; private set; }

        #endregion
    }
}
