/*
 * Typed view over a Type01 record. Each string property reads or writes one numbered field through
 * the TypeBase Get and Set helpers, and passes its own property name to Set.
 */
using System;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Standard;
using System.Diagnostics;

namespace CyvaTro.Efts.Typed;

[DebuggerDisplay("{TOT}")]
public class Type01Transaction : TypeBase
{
  public Type01Transaction(Type01 type01)
  {
    Type01 = type01;
  }

  public Type01 Type01 { get; }
  protected override IRecord Record => Type01;

  public string? VER { get => Get(2); set => Set(2, value, nameof(VER)); }
  /// <summary>
  /// CNT is read directly from the underlying record, not from a numbered field, and has no setter
  /// here.
  /// </summary>
  public FieldCNT CNT => Type01.CNT;
  public string? TOT { get => Get(4); set => Set(4, value, nameof(TOT)); }
  public string? DAT { get => Get(5); set => Set(5, value, nameof(DAT)); }
  /// <summary>
  /// Date and DAT share field 5. Date parses the field with GetDate and writes a DateTime back, so
  /// setting either property changes what the other one returns.
  /// </summary>
  public DateTime? Date { get => GetDate(5); set => Set(5, value, nameof(Date)); }
  public string? PRY { get => Get(6); set => Set(6, value, nameof(PRY)); }
  public string? DAI { get => Get(7); set => Set(7, value, nameof(DAI)); }
  public string? ORI { get => Get(8); set => Set(8, value, nameof(ORI)); }
  public string? TCN { get => Get(9); set => Set(9, value, nameof(TCN)); }
  public string? TCR { get => Get(10); set => Set(10, value, nameof(TCR)); }
  public string? NSR { get => Get(11); set => Set(11, value, nameof(NSR)); }
  public string? NTR { get => Get(12); set => Set(12, value, nameof(NTR)); }
  public string? TCD { get => Get(90); set => Set(90, value, nameof(TCD)); }
}
