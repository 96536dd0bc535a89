using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Scannable biometric types
    /// </summary>
    [Flags]
    public enum ScannableBiometricTypes : uint
    {
        /// <summary>
        /// Scannable: Single Rolled Finger
        /// </summary>
        RollSingleFinger = 0x00000001,

        /// <summary>
        /// Scannable: Single Flat Finger
        /// </summary>
        FlatSingleFinger = 0x00000002,

        /// <summary>
        /// Scannable: 10 Fingerprints - 4:4:2
        /// </summary>
        FlatSlap4 = 0x00000004,

        /// <summary>
        /// Scannable: 2 Thumbs
        /// </summary>
        FlatSlap2 = 0x00000008,

        /// <summary>
        /// Scannable: 4 Fingerprints 2 Thumbs
        /// </summary>
        FlatThumbs2 = 0x00000010,

        /// <summary>
        /// Scannable: Lower Half Palm
        /// </summary>
        FlatLowerHalfPalm = 0x00000020,

        /// <summary>
        /// Scannable: Upper Half Palm
        /// </summary>
        FlatUpperHalfPalm = 0x00000040,

        /// <summary>
        /// Scannable: Writer's Palm
        /// </summary>
        FlatWriterPalm = 0x00000080,

        /// <summary>
        /// Scannable: 10 Fingerprints - 2:2:2:2:2
        /// </summary>
        FlatIndexes2 = 0x00000100,

        /// <summary>
        /// Scannable: Rolled Thenar
        /// </summary>
        RolledThenar = 0x00000200,

        /// <summary>
        /// Scannable: Joint fingers 4:4:4:4
        /// </summary>
        RolledJoint = 0x00000400,

        /// <summary>
        /// Scannable: Plain joint - right hand flat with left hand side
        /// </summary>
        PlainJointLeftSide = 0x00000800,

        /// <summary>
        /// Scannable: Plain joint - left hand flat with right hand side
        /// </summary>
        PlainJointRightSide = 0x00001000,

        /// <summary>
        /// Scannable: Rolled Joint Center
        /// </summary>
        RolledJointCenter = 0x00002000,

        /// <summary>
        /// Scannable: Rolled Tip
        /// </summary>
        RolledTip = 0x00004000,

        /// <summary>
        /// Scannable: Rolled Up Fingerprints
        /// </summary>
        RolledUp = 0x00008000,

        /// <summary>
        /// Scannable: Rolled Down Fingerprints
        /// </summary>
        RolledDown = 0x00010000,

        /// <summary>
        /// Scannable: Rolled Hypothenar
        /// </summary>
        RolledHypothenar = 0x00020000,

        /// <summary>
        /// Scannable: Photo
        /// </summary>
        Photo = 0x80000000
    }
}
