using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Photo sits at bit 28, well apart from the roll areas at bits 0 to 4. A mask of 0x1F
    /// therefore covers every non-photo area and excludes Photo.
    /// </summary>
    [Flags]
    public enum ScanAreas : uint
    {
        /// <summary>
        /// Scan area for full frame acquisition
        /// </summary>
        FullFrame = 0x00000001,
        /// <summary>
        /// Scan area for IQS roll acquisition
        /// </summary>
        RollIqs = 0x00000002,
        /// <summary>
        /// Scan area for GA roll acquisition
        /// </summary>
        RollGa = 0x00000004,
        /// <summary>
        /// Scan area for Thenar roll acquisition
        /// </summary>
        RollThenar = 0x00000008,
        /// <summary>
        /// Scan area for Joint acquisition
        /// </summary>
        RollJoint = 0x00000010,
        /// <summary>
        /// Scan area for photo acquisition
        /// </summary>
        Photo = 0x10000000
    }
}
