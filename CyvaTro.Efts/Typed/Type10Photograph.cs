/*
 * Typed view over a Type10 photograph record. It adds image type, capture date, compression, color
 * space and pose fields, and maps coded field text to enums.
 */
using System;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public class Type10Photograph(Type10 type10) : Type10Base(type10)
{
  /// <summary>
  /// IMT defaults to Face when field 3 is absent and parses case-insensitively. It throws
  /// InvalidOperationException on unknown text, and it writes the value back with ToEftsString.
  /// </summary>
  public FaceImageType IMT { get => Get(3) == null ? FaceImageType.Face : Enum.TryParse(Get(3), true, out FaceImageType imt) ? imt : throw new InvalidOperationException("The enumeration was not found"); set => Set(3, value.ToEftsString(), nameof(IMT)); }
  public string? PHD { get => Get(5); set => Set(5, value, nameof(PHD)); }
  /// <summary>
  /// Shares field 5 with PHD.
  /// </summary>
  public DateTime? Date { get => GetDate(5); set => Set(5, value, nameof(Date)); }
  /// <summary>
  /// CGA maps only the exact codes JPEGB, JPEGL and NONE, and the match is case-sensitive. It
  /// defaults to None when field 11 is absent and throws on any other text.
  /// </summary>
  public PhotoCompression CGA { get => Get(11) == null ? PhotoCompression.None : Get(11) switch { "JPEGB" => PhotoCompression.Baseless, "JPEGL" => PhotoCompression.Lossless, "NONE" => PhotoCompression.None, _ => throw new InvalidOperationException("The enumeration was not found") }; set => Set(11, value.ToEftsString(), nameof(CGA)); }
  /// <summary>
  /// CSP defaults to SRGB when field 12 is absent. It parses case-sensitively and throws on unknown
  /// names.
  /// </summary>
  public PhotoColorSpace CSP { get => Get(12) == null ? PhotoColorSpace.SRGB : Enum.TryParse(Get(12), out PhotoColorSpace csp) ? csp : throw new InvalidOperationException("The enumeration was not found"); set => Set(12, value.ToEftsString(), nameof(CSP)); }
  public string? POS { get => Get(20); set => Set(20, value, nameof(POS)); }
  public short POA { get => GetShort(21); set => Set(21, value, nameof(POA)); }
  public string? PXS { get => Get(22); set => Set(22, value, nameof(PXS)); }
  public string? SMT { get => Get(40); set => Set(40, value, nameof(SMT)); }
}
