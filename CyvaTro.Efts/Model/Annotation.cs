/*
 * Holds a finger position paired with a string value, both settable.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Model;

public class Annotation
{
    public FingerPosition FingerPosition { get; set; }
    public string Value { get; set; }
}
