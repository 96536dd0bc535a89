/*
 * Exposes segmentation settings as a view over a CaptureOptions object. It has no state of its
 * own: every read and write goes to the CaptureOptions given to the constructor, so changes made
 * here change that object directly. SegmentationType is the one property that is derived rather
 * than forwarded, because it is computed from and written to two CaptureOptions settings together.
 */
using System;
using System.Collections.Generic;

namespace CyvaTro.Libraries.SelvoNia
{
    public class SegmentationOptions
    {
        private readonly CaptureOptions captureOptions;

        /// <summary>
        /// The captureOptions instance is kept, not copied, so other holders of it see every
        /// change.
        /// </summary>
        internal SegmentationOptions(CaptureOptions captureOptions)
        {
            this.captureOptions = captureOptions;
        }


        [Obsolete("Use CaptureOptions.SpecifiedHand instead.")]
        public HandType ExpectedHand
        {
            get => this.captureOptions.SpecifiedHand;
            set => this.captureOptions.SpecifiedHand = value;
        }

        [Obsolete("Use CaptureOptions.ExtractPrintImagesCaptureEnd instead.")]
        public bool ExtractPrintImagesCaptureEnd
        {
            get => this.captureOptions.ExtractPrintImagesCaptureEnd;
            set => this.captureOptions.ExtractPrintImagesCaptureEnd = value;
        }

        [Obsolete("Use CaptureOptions.ExtractPrintImagesPerFrame instead.")]
        public bool ExtractPrintImagesPerFrame
        {
            get => this.captureOptions.ExtractPrintImagesPerFrame;
            set => this.captureOptions.ExtractPrintImagesPerFrame = value;
        }

        /// <summary>
        /// Returns whatever CaptureOptions.MissingFingers returns, with no copy made here.
        /// </summary>
        [Obsolete("Use CaptureOptions.MissingFingers instead.")]
        public ICollection<FingerType> MissingFingers => this.captureOptions.MissingFingers;

        [Obsolete("Use CaptureOptions.NfiqCaptureEnd instead.")]
        public bool NfiqCaptureEnd
        {
            get => this.captureOptions.NfiqCaptureEnd;
            set => this.captureOptions.NfiqCaptureEnd = value;
        }

        [Obsolete("Use CaptureOptions.NfiqPerFrame instead.")]
        public bool NfiqPerFrame
        {
            get => this.captureOptions.NfiqPerFrame;
            set => this.captureOptions.NfiqPerFrame = value;
        }

        [Obsolete("Use CaptureOptions.PerformUpsideDownDetection instead.")]
        public bool PerformUpsideDownDetection
        {
            get => this.captureOptions.PerformUpsideDownDetection;
            set => this.captureOptions.PerformUpsideDownDetection = value;
        }

        [Obsolete("Use CaptureOptions.SegmentCaptureEnd and CaptureOptions.ExtendedPrintType instead.")]
        public SegmentationType SegmentationType
        {
            // Reports None unless SegmentCaptureEnd is set. It also reports None when
            // SegmentCaptureEnd is set but the print type is not one of the five listed, so the
            // two properties do not always agree.
            get
            {
                if (this.captureOptions.SegmentCaptureEnd)
                {
                    switch (this.captureOptions.ExtendedPrintType)
                    {
                        // FbiRoll and Fbi1Slap both read back as SingleFingerSlap, but setting
                        // SingleFingerSlap writes Fbi1Slap. A value that started as FbiRoll
                        // therefore does not survive a read followed by a write.
                        case ExtendedPrintType.FbiRoll:
                        case ExtendedPrintType.Fbi1Slap:
                            return SegmentationType.SingleFingerSlap;
                        case ExtendedPrintType.Fbi4Slap:
                        case ExtendedPrintType.Type14FourSlap:
                            return SegmentationType.FourSlap;
                        case ExtendedPrintType.Type14TwoSlap:
                            return SegmentationType.TwoFingerSlap;
                    }
                }
                return SegmentationType.None;
            }
            set
            {
                // The three segmenting values turn on SegmentCaptureEnd and leave SegmentPerFrame
                // as it was.
                switch (value)
                {
                    case SegmentationType.FourSlap:
                        this.captureOptions.SegmentCaptureEnd = true;
                        this.captureOptions.ExtendedPrintType = ExtendedPrintType.Type14FourSlap;
                        break;
                    case SegmentationType.SingleFingerSlap:
                        this.captureOptions.SegmentCaptureEnd = true;
                        this.captureOptions.ExtendedPrintType = ExtendedPrintType.Fbi1Slap;
                        break;
                    case SegmentationType.TwoFingerSlap:
                        this.captureOptions.SegmentCaptureEnd = true;
                        this.captureOptions.ExtendedPrintType = ExtendedPrintType.Type14TwoSlap;
                        break;
                    // None, and any unlisted value, turn off both capture-end and per-frame
                    // segmentation and reset the print type to Type14FourSlap.
                    case SegmentationType.None:
                    default:
                        this.captureOptions.SegmentCaptureEnd = false;
                        this.captureOptions.SegmentPerFrame = false;
                        this.captureOptions.ExtendedPrintType = ExtendedPrintType.Type14FourSlap;
                        break;
                }
            }
        }

        [Obsolete("Use CaptureOptions.SegmentPerFrame instead.")]
        public bool SegmentPerFrame
        {
            get => this.captureOptions.SegmentPerFrame;
            set => this.captureOptions.SegmentPerFrame = value;
        }

        [Obsolete("Use CaptureOptions.TwoFingerLeft instead.")]
        public FingerType TwoFingerLeft
        {
            get => this.captureOptions.TwoFingerLeft;
            set => this.captureOptions.TwoFingerLeft = value;
        }

        [Obsolete("Use CaptureOptions.TwoFingerRight instead.")]
        public FingerType TwoFingerRight
        {
            get => this.captureOptions.TwoFingerRight;
            set => this.captureOptions.TwoFingerRight = value;
        }
    }
}
