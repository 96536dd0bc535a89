namespace CyvaTro.Libraries.Greenbit.Models
{
    /// <summary>
    /// This class maintain additional information necessary to describe and locate each potential acquired fingerprint image segment
    /// </summary>
    public class SegmentImageExternalInfo
    {
        /// <summary>
        /// Return all segmentation info mandatory for the next segmentation procedures
        /// </summary>
        public uint Hand { get; set; } // To understand the hand this segment originally belongs. If the value is 0 means UNDEFINED, 1 LEFT and 2 RIGHT

        public uint Finger { get; set; } // To understand the finger this segment originally belongs.

        /// <summary>
        /// FCX and FCY are unsigned, so a centre can never be negative. Subtracting one coordinate
        /// from a larger one wraps around to a huge value instead of going below zero.
        /// </summary>
        public uint FCX { get; set; } // Receive fingerprint image centre of mass position along X-axis

        public uint FCY { get; set; } // Receive fingerprint image centre of mass position along Y-axis
    }
}
