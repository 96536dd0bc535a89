/*
 * Event data pairing a finger position, fixed at construction, with annotation text that can still
 * be set afterwards.
 */
using CyvaTro.Efts.Enums;
using System;
namespace CyvaTro.Fingerprint
{
    public class FingerAnnotationEventArgs:EventArgs
    {
        public FingerAnnotationEventArgs(FingerPosition position)
        {
            this.Position = position;
        }
        public FingerPosition Position { get; private set; }
        public string Annotation { get; set; }
    }
}
