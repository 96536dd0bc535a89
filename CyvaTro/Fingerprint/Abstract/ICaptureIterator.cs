/*
 * Contract for stepping through the finger positions of a capture session, also enumerable as
 * FingerPosition values. Position, profile, impression type, optional single finger and the
 * two-finger flag are settable state, and completion is read through two flags.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ICaptureIterator : IEnumerable<FingerPosition>
    {
        bool MoveFirst();
        bool MoveNext();
        bool MovePrev();
        bool CanMovePrev();

        FingerPosition FingerPosition { get; set; }

        event EventHandler<FingerPositionEventArgs> FingerPositionChanged;

        CaptureProfile CaptureProfile { get; set; }

        ImpressionType ImpressionType { get; set; }

        /// <summary>
        /// Nullable, so no single finger may be set.
        /// </summary>
        FingerPosition? SingleFinger { get; set; }

        bool IsTwoFingerScanner { get; set; }

        void Initialize();

        bool AreAllFingersCaptured { get; }
        bool AreAllFingersAnnotated { get; }
    }
}
