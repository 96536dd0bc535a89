/*
 * Serial parity options numbered 0 to 4 in the order listed, with None as the default.
 */
namespace CyvaTro.Enums;

public enum SerialPortParity
{
    None,
    Odd,
    Event,
    Mark,
    Space
}
