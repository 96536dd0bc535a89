/*
 * Plain data object that pairs a record type with a finger position and an impression type.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Models
{
  public class CaptureDetails
  {
    public RecordType RecordType { get; set; }
    public FingerPosition FingerPosition { get; set; }
    public ImpressionType ImpressionType { get; set; }
  }
}
