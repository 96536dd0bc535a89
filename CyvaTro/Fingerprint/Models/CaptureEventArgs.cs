/*
 * Generic cancelable event data for a captured image, with the capture kind typed by an enum
 * parameter.
 */
using System.ComponentModel;
using System.Drawing;
using CyvaTro.ImageProcessing.Utilities;


namespace CyvaTro.Fingerprint.Models
{
  public class CaptureEventArgs<T> : CancelEventArgs
    where T : Enum
  {
    public Bitmap? Image { get; set; }
    public byte[]?  RawImageData { get; set; } // For NIST AN2K Type 14 only
    public Size Size { get; set; }
    public T CaptureType { get; set; }
    /// <summary>
    /// Stays at ResolutionUtility.Dpi500 unless whoever raises the event sets another resolution.
    /// </summary>
    public int DotsPerInch { get; set; } = ResolutionUtility.Dpi500;
  }
}
