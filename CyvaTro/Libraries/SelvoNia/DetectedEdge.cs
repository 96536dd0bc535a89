using System;
using System.Globalization;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Describes four-finger flat segmentation information.
    /// </summary>
    public class DetectedEdge
    {
        /// <summary>
        /// Every property has a private setter, so an edge cannot change once built.
        /// </summary>
        internal DetectedEdge(FrameEdge frameEdge, int bottomOrRightMost, int topOrLeftMost)
        {
            FrameEdge = frameEdge;
            BottomOrRightMost = bottomOrRightMost;
            TopOrLeftMost = topOrLeftMost;
        }

        /// <summary>
        /// A field-by-field copy. A null source is rejected with ArgumentNullException before any
        /// field is read.
        /// </summary>
        internal DetectedEdge(DetectedEdge other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "other"));
            }

            this.FrameEdge = other.FrameEdge;
            this.BottomOrRightMost = other.BottomOrRightMost;
            this.TopOrLeftMost = other.TopOrLeftMost;
        }

        /// <summary>
        /// Gets the right- or bottom-most boundary point for the frame edge.
        /// </summary>
        public int BottomOrRightMost { get; private set; }

        /// <summary>
        /// Gets a <see cref="T:CyvaTro.Libraries.SelvoNia.FrameEdge" /> describing the current edge.
        /// </summary>
        public FrameEdge FrameEdge { get; private set; }

        /// <summary>
        /// Gets the left- or top-most boundary point for the frame edge.
        /// </summary>
        public int TopOrLeftMost { get; private set; }
    }
}
