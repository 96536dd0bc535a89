/*
 * Pairs a finger position with an optional quality score, which stays null when no score is known.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Typed;

[DebuggerDisplay("Segment: {Position}: {Quality}")]
public class FingerprintQuality
{
  public CyvaTro.Efts.Enums.FingerPosition Position { get; set; }
  public CyvaTro.Efts.Enums.NfiqQualityScore? Quality { get; set; }
  public override string ToString() => $"Segment: {Position}: {Quality}";
}
