/*
 * Holds an immutable record of a roll capture's state: the roll direction, the start, current and
 * capture-ready positions, whether enough data has been gathered, and two outlines of points. The
 * point lists are copied into private lists and exposed only as read-only views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace CyvaTro.Libraries.SelvoNia
{
    public class RollData
    {
        private readonly List<Point> exteriorPoints = [];
        private readonly List<Point> interiorPoints = [];

        /// <summary>
        /// A null point sequence leaves the matching list empty rather than throwing.
        /// </summary>
        internal RollData(RollDirection direction,
                          int startPosition,
                          int currentPosition,
                          int canCaptureAtPosition,
                          bool enoughData,
                          IEnumerable<Point>? exteriorPoints,
                          IEnumerable<Point>? interiorPoints)
        {
            this.Direction = direction;
            this.StartPosition = startPosition;
            this.CurrentPosition = currentPosition;
            this.CanCaptureAtPosition = canCaptureAtPosition;
            this.EnoughData = enoughData;
            if (exteriorPoints is not null)
            {
                this.exteriorPoints.AddRange(exteriorPoints);
            }

            if (interiorPoints is not null)
            {
                this.interiorPoints.AddRange(interiorPoints);
            }
        }

        /// <summary>
        /// Makes an independent copy. Point is a struct, so copying the two lists copies the
        /// coordinates themselves.
        /// </summary>
        public RollData(RollData other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other), "The parameter 'other' cannot be a null reference.");
            }
            this.Direction = other.Direction;
            this.StartPosition = other.StartPosition;
            this.CurrentPosition = other.CurrentPosition;
            this.CanCaptureAtPosition = other.CanCaptureAtPosition;
            this.EnoughData = other.EnoughData;
            this.exteriorPoints.AddRange(other.exteriorPoints);
            this.interiorPoints.AddRange(other.interiorPoints);
        }

        public int CanCaptureAtPosition { get; }

        public int CurrentPosition { get; }

        public RollDirection Direction { get; }

        public bool EnoughData { get; }

        /// <summary>
        /// Each read returns a new read-only wrapper over the private list. The points cannot be
        /// changed through it, but the wrapper is not a copy of the list.
        /// </summary>
        public ReadOnlyCollection<Point> ExteriorPoints => this.exteriorPoints.AsReadOnly();
        public ReadOnlyCollection<Point> InteriorPoints => this.interiorPoints.AsReadOnly();
        public int StartPosition { get; }
    }
}
