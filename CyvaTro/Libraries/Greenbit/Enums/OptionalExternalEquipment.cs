using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Independent bits: 0x0F enables all four items, and zero enables no external equipment.
    /// </summary>
    [Flags]
    public enum OptionalExternalEquipment : uint
    {
        /// <summary>
        /// Enables external pedal functionality
        /// </summary>
        Pedal = 0x00000001,

        /// <summary>
        /// Enables external sound wave generator functionalities
        /// </summary>
        Sound = 0x00000002,
        
        /// <summary>
        /// Enables external led functionalities
        /// </summary>
        Led = 0x00000004,

        /// <summary>
        /// Enables external lcd functionalities
        /// </summary>
        Lcd = 0x00000008
    }
}
