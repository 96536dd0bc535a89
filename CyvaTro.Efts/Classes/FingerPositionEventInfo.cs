/*
 * Event payload carrying one read-only FingerPosition, fixed when the object is constructed.
 */
using System;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Classes
{
    public class FingerPositionEventArgs : EventArgs
    {
        public FingerPositionEventArgs(FingerPosition position)
        {
            Position = position;
        }
        
        public FingerPosition Position { get; }
    }
}
