/*
 * Typed view over a signature record. SIG and DAT pass straight through to the underlying record,
 * while compression, resolution and image size are parsed from numbered fields through the
 * indexer.
 */
using System;
using System.Drawing;
using System.Globalization;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public abstract class Type08Base(RecordSignature signature) : TypeBase
{
  public RecordSignature RecordSignature { get; } = signature;

  protected override IRecord Record => RecordSignature;
  public int LEN => Record.LEN;
  public int IDC => Record.IDC;

  public SignatureType SIG { get => RecordSignature.SIG; set => RecordSignature.SIG = value; }

  /// <summary>
  /// SRT returns Uncompressed when field 4 is missing or does not parse. A signature with no
  /// compression code is therefore decoded as raw data.
  /// </summary>
  public SignatureCompression SRT
  {
    get => Enum.TryParse(this[4], out SignatureCompression srt)
      ? srt
      : SignatureCompression.Uncompressed;
    set => this[4] = ((int)value).ToString(CultureInfo.InvariantCulture);
  }

  public ScanningResolution ISR
  {
    get => Enum.TryParse(this[5], out ScanningResolution isr)
      ? isr
      : ScanningResolution.Minimum;
    set => this[5] = ((int)value).ToString(CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// HLL and VLL use Convert, which throws on text that is not a number within the ushort range.
  /// </summary>
  public ushort HLL { get => Convert.ToUInt16(this[6]); set => this[6] = value.ToString(CultureInfo.InvariantCulture); }
  public ushort VLL { get => Convert.ToUInt16(this[7]); set => this[7] = value.ToString(CultureInfo.InvariantCulture); }
  public Size ImageSize { get => new(HLL, VLL); set { HLL = (ushort)value.Width; VLL = (ushort)value.Height; } }
  public byte[]? DAT { get => RecordSignature.DAT; set => RecordSignature.DAT = value; }
}
