using System.Collections.Generic;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains print capture options.
    /// </summary>
    public class CaptureOptions
    {
        /// <summary>
        /// The list is readonly and exposed without a setter, so callers edit this one list in
        /// place. No duplicate or range checks are made on added fingers.
        /// </summary>
        private readonly List<FingerType> missingFingers = new List<FingerType>();

        /// <summary>
        /// Gets or sets the Extended Print Type.
        /// </summary>
        public ExtendedPrintType ExtendedPrintType
        {
            // Defaults to a four-finger slap when not set.
            get;
            set;
        } = ExtendedPrintType.Type14FourSlap;

        /// <summary>
        /// Gets a collection of <see cref="T:CyvaTro.Libraries.SelvoNia.FingerType" /> representing the missing fingers on a Flats capture.
        /// </summary>
        public ICollection<FingerType> MissingFingers => missingFingers;

        /// <summary>
        /// Gets or sets a value indicating whether or not to perform upside-down detection.
        /// </summary>
        /// <value>
        /// <c>true</c> if upside-down detection is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool PerformUpsideDownDetection
        {
            // Upside-down detection is on by default. Every other bool option here starts false.
            get;
            set;
        } = true;

        /// <summary>
        /// Gets or sets a value indicating whether or not to remove black semi-circles (halos) from images that include fingerprints.
        /// </summary>
        public bool RemoveHalos
        {
            // Off by default, like the segmentation, NFIQ and extraction flags below. Each of
            // those has a capture-end variant and a per-frame variant, and the two are set
            // separately.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable post-processing (Segmentation) for a capture session.
        /// </summary>
        public bool SegmentCaptureEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable post-processing (Segmentation) for each captured image/frame.
        /// </summary>
        public bool SegmentPerFrame
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable Image Quality (NFIQ) processing for a capture session.
        /// </summary>
        public bool NfiqCaptureEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable Image Quality (NFIQ) processing for each captured image/frame.
        /// </summary>
        public bool NfiqPerFrame
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable image extraction for a capture session.
        /// </summary>
        public bool ExtractPrintImagesCaptureEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to enable image extraction for each captured image/frame.
        /// </summary>
        public bool ExtractPrintImagesPerFrame
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating which <see cref="T:CyvaTro.Libraries.SelvoNia.HandType" /> to capture. Only valid for two- and four-finger flat captures.
        /// </summary>
        /// <value>
        /// One of the <see cref="T:CyvaTro.Libraries.SelvoNia.HandType" /> values to indicate which hand to capture.
        /// </value>
        public HandType SpecifiedHand
        {
            // With no initializer, this starts at default(HandType), the enum's zero value.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the custom two-finger slap combination to acquire. Only needed for the <see cref="T:CyvaTro.Libraries.SelvoNia.ExtendedPrintType" />.Two_FingerCustom.
        /// </summary>
        /// <value>
        /// One of the <see cref="T:CyvaTro.Libraries.SelvoNia.FingerType" /> values to indicate the left finger.
        /// </value>
        public FingerType TwoFingerLeft
        {
            // Pairs with TwoFingerRight. The pair defaults to the two thumbs: LeftThumb here and
            // RightThumb below.
            get;
            set;
        } = FingerType.LeftThumb;

        /// <summary>
        /// Gets or sets the custom two-finger slap combination to acquire. Only needed for the <see cref="T:CyvaTro.Libraries.SelvoNia.ExtendedPrintType" />.Two_FingerCustom.
        /// </summary>
        /// <value>
        /// One of the <see cref="T:CyvaTro.Libraries.SelvoNia.FingerType" /> values to indicate the right finger.
        /// </value>
        public FingerType TwoFingerRight
        {
            get;
            set;
        } = FingerType.RightThumb;
    }
}
