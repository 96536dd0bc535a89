/*
 * Packed record of center coordinates, hand and finger, passed to ProcessImage as an array with
 * its count.
 */
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.Greenbit.Structs
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SegmentImageExternalInfo
    {
        public uint FingerCenterX;
        public uint FingerCenterY;
        public uint Hand;
        public uint Finger;
    }
}
