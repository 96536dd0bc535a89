/*
 * Contract for stepping forward and back through displayed finger positions, with
 * FingerPositionChanged. The moves return nothing, so callers read the new position from
 * FingerPosition or the event.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDisplayIterator : IDisposable
    {
        void MoveNext();
        void MovePrev();

        FingerPosition FingerPosition { get; set; }

        event EventHandler<FingerPositionEventArgs> FingerPositionChanged;
    }
}
