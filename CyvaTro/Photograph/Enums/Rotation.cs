/*
 * Lists three rotation choices: none, clockwise, counter-clockwise.
 */
namespace CyvaTro.Photograph.Enums;

public enum Rotation
{
    None,
    Clockwise,
    CounterClockwise
}
