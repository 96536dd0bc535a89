using Fenlaza.ISegLib.Enums;
using Fenlaza.Sdk.Commons;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fenlaza.ISegLib
{
    /// <summary>
    /// Fingerprint segmentation result
    /// </summary>
    /// <remarks>
    /// Images returned by this method could only be saved as bmp
    /// </remarks>
    public class SegmentationResult : IDisposable
    {
        /// <summary>
        /// Fingerprint segmentation result (fingerprints + boxes + angles)
        /// </summary>
        public Image BoxedImage { get; internal set; }

        /// <summary>
        /// Global right hand angle
        /// </summary>
        public int GlobalAngle { get; internal set; }

        /// <summary>
        /// Array of segmented fingerpints
        /// </summary>
        public SegmentedFingerprint[] Fingerprints { get; internal set; }

        public IList<SegmentationInfoDefines> SegmentationFeedback { get; internal set; }

        /// <summary>
        /// Number of segmented fingers
        /// </summary>
        public int SegmentedFigersCount
        {
            get
            {
                // Fingerprints may be left unset; the count then reads zero instead of throwing.
                if (Fingerprints == null)
                    return 0;

                return Fingerprints.Length;
            }
        }

        /// <summary>
        /// Only this assembly constructs and fills results, through the internal setters.
        /// </summary>
        internal SegmentationResult() { }

        public void Dispose()
        {
            // BoxedImage must be set before Dispose, since it is dereferenced without a null
            // check.
            BoxedImage.Dispose();
        }
    }

    public class SegmentedFingerprint
    {
        public RawImage RawImage { get; private set; }
        public Point[] RoundingBox { get; private set; }

        /// <summary>
        /// Both arguments are stored as passed, with no validation.
        /// </summary>
        internal SegmentedFingerprint(RawImage rawImage, Point[] roundingBox)
        {
            RawImage = rawImage;
            RoundingBox = roundingBox;
        }
    }
}
