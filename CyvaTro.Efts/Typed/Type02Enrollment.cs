/*
 * Typed view of a Type02 enrollment record. It adds personal, date, address and device fields on
 * top of Type02Base, and some of these properties parse or format the raw field text.
 */
using System;
using System.Globalization;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public class Type02Enrollment : Type02Base
{
  public Type02Enrollment(Type02 type02) : base(type02) { }

  public string? DOB { get => Get(22); set => Set(22, value, nameof(DOB)); }
  /// <summary>
  /// Shares field 22 with DOB, so writing either property changes both.
  /// </summary>
  public DateTime? DateOfBirth { get => GetDate(22); set => Set(22, value, nameof(DateOfBirth)); }
  public string? SEX { get => Get(24); set => Set(24, value, nameof(SEX)); }
  public string? WGT { get => Get(29); set => Set(29, value, nameof(WGT)); }

  /// <summary>
  /// The getter parses WGT with the invariant culture and returns null when WGT is empty or is not
  /// a valid short.
  /// </summary>
  public short? Weight
  {
    get => string.IsNullOrEmpty(WGT) ? null :
      short.TryParse(WGT, NumberStyles.Number, CultureInfo.InvariantCulture, out var weight) ? weight : null;
    set
    {
      if (!value.HasValue)
      {
        WGT = null;
        return;
      }
      // The setter clamps the value to the MinWeight and MaxWeight range and pads it to three
      // digits. For example, 30 is stored as "050" and 612 is stored as "499".
      value = (short)Math.Min(MaxWeight, Math.Max(MinWeight, (int)value.Value));
      WGT = $"{value:D3}";
    }
  }

  public string? DPR { get => Get(38); set => Set(38, value, nameof(DPR)); }
  /// <summary>
  /// Shares field 38 with DPR.
  /// </summary>
  public DateTime? DatePrinted { get => GetDate(38); set => Set(38, value, nameof(DatePrinted)); }
  public string? RES { get => Get(41); set => Set(41, value, nameof(RES)); }

  /// <summary>
  /// Rebuilt from RES on each read. The setter writes the formatted address back into RES and then
  /// signals a change to Address.
  /// </summary>
  public Address Address
  {
    get => new(RES);
    set
    {
      RES = value.ToString();
      OnPropertyChanged(nameof(Address));
    }
  }

  public string? TSR { get => Get(43); set => Set(43, value, nameof(TSR)); }
  public string? ICO { get => Get(56); set => Set(56, value, nameof(ICO)); }
  public string? SRF { get => Get(59); set => Set(59, value, nameof(SRF)); }

  /// <summary>
  /// Stored as three subfields of the first occurrence of field 67, in the order make, model,
  /// serial number. Each read returns a new object, so edits to it are only saved by assigning it
  /// back.
  /// </summary>
  public MakeModelSerialNo MakeModelSerialNo
  {
    get => new()
    {
      Make = this[67, 0, 0],
      Model = this[67, 0, 1],
      SerialNo = this[67, 0, 2]
    };
    set
    {
      this[67, 0, 0] = value.Make;
      this[67, 0, 1] = value.Model;
      this[67, 0, 2] = value.SerialNo;
    }
  }

  public string? RAP { get => Get(70); set => Set(70, value, nameof(RAP)); }
  public string? CRN { get => Get(85); set => Set(85, value, nameof(CRN)); }
  public string? TAA { get => Get(87); set => Set(87, value, nameof(TAA)); }

  private const int MinWeight = 50;
  private const int MaxWeight = 499;
}
