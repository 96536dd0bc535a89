using System;

namespace CyvaTro.Libraries.Suprema.Enums
{
    /// <summary>
    /// Keypad mask bits
    /// </summary>
    [Flags]
    public enum KeypadKeys : byte
    {
        None = 0,
        Play = 0x20,
        Stop = 0x40,
        /// <summary>
        /// All sets the low seven bits: Play, Stop and five bits that no member names.
        /// </summary>
        All = 0x7F
    }
}
