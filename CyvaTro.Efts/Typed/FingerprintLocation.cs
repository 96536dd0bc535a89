/*
 * Pairs a finger position with its bounding rectangle; both the debugger display and ToString
 * print the rectangle as left, top, width and height.
 */
using System.Drawing;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Typed;

[DebuggerDisplay("Location: {Position}: ({Rectangle.Left},{Rectangle.Top},{Rectangle.Width},{Rectangle.Height})")]
public class FingerprintLocation
{
  public CyvaTro.Efts.Enums.FingerPosition Position { get; set; }
  public Rectangle Rectangle { get; set; }
  public override string ToString() => $"Segment: {Position}: ({Rectangle.Left},{Rectangle.Top},{Rectangle.Width},{Rectangle.Height})";
}
