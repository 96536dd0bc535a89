/*
 * Holds the outcome of segmenting a capture: the hand detected, the image orientation, whether
 * quality was computed, and lists of detected edges and segmented prints. The copy constructor
 * makes a deep copy, and Dispose releases the prints this result holds.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace CyvaTro.Libraries.SelvoNia
{
    public class SegmentationResult : IDisposable
    {
        private readonly List<DetectedEdge> edges = [];
        private readonly List<SegmentedPrint> prints = [];

        /// <summary>
        /// The edges and prints lists are stored as passed, not copied, so the caller must not
        /// change them afterwards.
        /// </summary>
        internal SegmentationResult(HandType detectedHand,
                                    List<DetectedEdge> edges,
                                    List<SegmentedPrint> prints,
                                    int orientation,
                                    bool qualityCalculated)
        {
            this.DetectedHand = detectedHand;
            this.edges = edges;
            this.prints = prints;
            this.Orientation = orientation;
            this.QualityCalculated = qualityCalculated;
        }

        /// <summary>
        /// Each edge and print is copied through its own copy constructor, so every print in the
        /// copy owns its own cloned image and both results can be disposed separately.
        /// </summary>
        public SegmentationResult(SegmentationResult other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other), string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, nameof(other)));
            }
            this.DetectedHand = other.DetectedHand;
            this.Orientation = other.Orientation;
            this.QualityCalculated = other.QualityCalculated;
            this.edges = new List<DetectedEdge>(other.edges.Count);
            foreach (DetectedEdge detectedEdge in other.edges)
            {
                this.edges.Add(new DetectedEdge(detectedEdge));
            }
            this.prints = new List<SegmentedPrint>(other.prints.Count);
            foreach (SegmentedPrint segmentedPrint in other.prints)
            {
                this.prints.Add(new SegmentedPrint(segmentedPrint));
            }
        }

        ~SegmentationResult()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the prints hold disposable images. Edges need no cleanup, and nothing is released
        /// when this runs from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (SegmentedPrint segmentedPrint in this.prints)
                {
                    segmentedPrint.Dispose();
                }
            }
        }

        public HandType DetectedHand { get; }
        public ReadOnlyCollection<DetectedEdge> Edges => this.edges.AsReadOnly();
        public int Orientation { get; }
        public ReadOnlyCollection<SegmentedPrint> Prints => this.prints.AsReadOnly();
        public bool QualityCalculated { get; }
    }
}
