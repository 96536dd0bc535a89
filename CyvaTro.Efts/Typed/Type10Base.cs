/*
 * Typed view over a text-image record that exposes its source, size, scale and image bytes. Image
 * decodes DAT through Bitmaps.GetImage.
 */
using System;
using System.Drawing;
using System.Globalization;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public abstract class Type10Base(RecordTextImage recordTextImage) : TypeBase
{
  public RecordTextImage RecordTextImage { get; } = recordTextImage;

  protected override IRecord Record => RecordTextImage;
  public int LEN => Record.LEN;
  public int IDC => Record.IDC;
  public string? SRC { get => Get(4); set => Set(4, value, nameof(SRC)); }
  /// <summary>
  /// HLL and VLL are written zero-padded to at least three digits, so 64 is stored as "064".
  /// </summary>
  public short HLL { get => GetShort(6); set => Set(6, $"{value:000}", nameof(HLL)); }
  public short VLL { get => GetShort(7); set => Set(7, $"{value:000}", nameof(VLL)); }
  public Size ImageSize { get => new(HLL, VLL); set { HLL = (short)value.Width; VLL = (short)value.Height; } }

  /// <summary>
  /// SLC returns NoScale when field 8 is missing or does not parse.
  /// </summary>
  public ScaleUnits SLC
  {
    get => Enum.TryParse(this[8], out ScaleUnits slc)
      ? slc
      : ScaleUnits.NoScale;
    set => this[8] = ((int)value).ToString(CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// THPS goes through Convert and the indexer, while TVPS goes through GetShort and Set. The two
  /// pixel-scale fields therefore read and write along different paths.
  /// </summary>
  public short THPS { get => Convert.ToInt16(this[9]); set => this[9] = value.ToString(CultureInfo.InvariantCulture); }
  public short TVPS { get => GetShort(10); set => Set(10, value, nameof(TVPS)); }
  public byte[]? DAT { get => RecordTextImage.DAT; set => RecordTextImage.DAT = value; }
  public Image? Image => Bitmaps.GetImage(DAT);
}
