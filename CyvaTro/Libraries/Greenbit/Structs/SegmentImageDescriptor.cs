/*
 * Per-segment record that ProcessImage writes into a caller-allocated array. Pack = 1 keeps the
 * fields contiguous with no padding.
 */
using System;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.Greenbit.Structs
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SegmentImageDescriptor
    {
        /// <summary>
        /// Holds only an address; the image memory it points to is not managed by the marshaler.
        /// </summary>
        public IntPtr SegmentImagePtr;
        public uint FingerCenterX;
        public uint FingerCenterY;
        public uint Quality;
        public uint Hand;
        public uint Finger;
        public int BoundingBoxL;
        public int BoundingBoxR;
        public int BoundingBoxT;
        public int BoundingBoxB;
        public uint PatternValidity;
        public uint PatternCompleteness;
        public uint Size;
        public int Inclination;
    }
}
