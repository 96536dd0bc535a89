/*
 * Typed view of a Type02 response record. Message and RapSheet read fields 60 and 75 through
 * GetText instead of the raw Get that MSG and ERS use.
 */
namespace CyvaTro.Efts.Typed;

public class Type02Response : Type02Base
{
  public Type02Response(Standard.Type02 type02) : base(type02) { }

  public string? SRF { get => Get(59); set => Set(59, value, nameof(SRF)); }
  public string? MSG { get => Get(60); set => Set(60, value, nameof(MSG)); }
  public string? Message => GetText(60);
  public string? ERS { get => Get(75); set => Set(75, value, nameof(ERS)); }
  public string? RapSheet => GetText(75);
  public string? CRN { get => Get(85); set => Set(85, value, nameof(CRN)); }
  public string? TAA { get => Get(87); set => Set(87, value, nameof(TAA)); }
}
