/*
 * Contract for an editable sequence of finger positions with a current position. MoveFirst and
 * MoveLast can skip captured fingers, and MoveNext and MovePrev take an optional predicate
 * deciding which positions count. Add, Remove and Clear change membership; ListChanged sits beside
 * FingerPositionChanged, which is for the current position.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System;
using System.ComponentModel;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IFingerIterator
    {
        void MoveFirst(bool skipCaptured);
        bool MoveNext(Func<FingerPosition, bool> isFingerIterable = null);
        bool MovePrev(Func<FingerPosition, bool> isFingerIterable = null);
        void MoveLast(bool skipCaptured);

        void Add(FingerPosition position);
        bool Remove(FingerPosition position);
        void Clear();

        event EventHandler<FingerPositionEventArgs> FingerPositionChanged;

        CaptureProfile CaptureProfile { get; set; }
        FingerPosition FingerPosition { get; set; }
        ImpressionType ImpressionType { get; set; }
        bool IsTwoFingerScanner { get; set; }

        bool Contains(FingerPosition fingerPosition);

        event ListChangedEventHandler ListChanged;
    }
}
