/*
 * Shared typed view over a Type02 record, used as the base of the enrollment and response classes.
 * Each property maps to one numbered field through Get and Set.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public abstract class Type02Base : TypeBase
{
  protected Type02Base(Type02 type02)
  {
    Type02 = type02;
  }

  public Type02 Type02 { get; }
  protected override IRecord Record => Type02;

  public string? ATN { get => Get(6); set => Set(6, value, nameof(ATN)); }
  public string? SCO { get => Get(7); set => Set(7, value, nameof(SCO)); }
  public string? OCA { get => Get(9); set => Set(9, value, nameof(OCA)); }
  public string? FBI { get => Get(14); set => Set(14, value, nameof(FBI)); }
  public string? SID { get => Get(15); set => Set(15, value, nameof(SID)); }
  public string? NAM { get => Get(18); set => Set(18, value, nameof(NAM)); }

  /// <summary>
  /// Name is rebuilt from NAM on every read, so edits to the returned object are not stored until
  /// it is assigned back.
  /// </summary>
  public CyvaTro.Efts.Classes.Name Name
  {
    get => new(NAM);
    set
    {
      // The setter writes through NAM and then raises a second change notice under the Name
      // property.
      NAM = value.ToString();
      OnPropertyChanged(nameof(Name));
    }
  }

  public string? EAD { get => Get(39); set => Set(39, value, nameof(EAD)); }
  public string? OCP { get => Get(40); set => Set(40, value, nameof(OCP)); }
  public string? CRI { get => Get(73); set => Set(73, value, nameof(CRI)); }
  public string? EVI { get => Get(2035); set => Set(2035, value, nameof(EVI)); }
}
