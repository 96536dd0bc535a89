/*
 * Typed view over a fingerprint image record, shared by the Type04 and Type07 wrappers. Header
 * values are read through the indexer or the underlying record. Image bytes are converted between
 * WSQ and bitmap or raw form by EftsFile.WsqConverter. When no converter is set, the conversion
 * properties yield null.
 */
using System;
using System.Drawing;
using System.Globalization;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public abstract class Type04Base(RecordFingerprint fingerprint) : TypeBase
{
  public RecordFingerprint RecordFingerprint { get; } = fingerprint;

  protected override IRecord Record => RecordFingerprint;
  public int LEN => Record.LEN;
  public int IDC => Record.IDC;

  public ImpressionType IMP
  {
    // IMP and ISR fall back to a default when the field text does not parse into the enum, instead
    // of throwing.
    get => Enum.TryParse(this[3], out ImpressionType imp)
      ? imp
      : ImpressionType.LiveScanPlain;
    set => this[3] = ((int)value).ToString(CultureInfo.InvariantCulture);
  }

  public FingerPosition FGP { get => RecordFingerprint.FGP; set => RecordFingerprint.FGP = value; }
  public string Name => FingerName.GetFingerName(FGP);

  public ScanningResolution ISR
  {
    get => Enum.TryParse(this[5], out ScanningResolution isr)
      ? isr
      : ScanningResolution.Minimum;
    set => this[5] = ((int)value).ToString(CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// HLL, VLL and GCA use Convert, which throws when the field text is not a number that fits the
  /// target type.
  /// </summary>
  public ushort HLL { get => Convert.ToUInt16(this[6]); set => this[6] = value.ToString(CultureInfo.InvariantCulture); }
  public ushort VLL { get => Convert.ToUInt16(this[7]); set => this[7] = value.ToString(CultureInfo.InvariantCulture); }
  public Size ImageSize { get => new(HLL, VLL); set { HLL = (ushort)value.Width; VLL = (ushort)value.Height; } }
  /// <summary>
  /// Fixed at 500. It does not read ISR.
  /// </summary>
  public int Resolution => 500;
  public byte GCA { get => Convert.ToByte(this[8]); set => this[8] = value.ToString(CultureInfo.InvariantCulture); }

  public byte[]? DAT { get => RecordFingerprint.DAT; set => RecordFingerprint.DAT = value; }

  public byte[]? BitmapData => DAT == null ? null : EftsFile.WsqConverter?.ConvertFromWsqToBmp(DAT);

  public byte[]? RawImageData => DAT == null ? null : EftsFile.WsqConverter?.ConvertFromWsqToRaw(DAT);

  public Bitmap? Bitmap
  {
    get
    {
      var bitmapData = EftsFile.WsqConverter?.ConvertFromWsqToBmp(DAT);
      return bitmapData == null ? null : Bitmaps.GetImage(bitmapData);
    }
    set
    {
      // The setter first rewrites width, height, GCA and ISR, and then compresses the pixel bytes
      // to WSQ. It passes the bitmap size and 500, the same value Resolution reports.
      var data = Bitmaps.GetByteArray(value);
      HLL = (ushort)value.Width;
      VLL = (ushort)value.Height;
      GCA = 1;
      ISR = ScanningResolution.Minimum;
      DAT = EftsFile.WsqConverter?.ConvertFromRawToWsq(data, new Size(value.Width, value.Height), 500, 8, false);
    }
  }
}
