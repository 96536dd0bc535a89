namespace CyvaTro.Libraries.Fenlaza.Models;

/// <summary>
/// An item of "generated_licenses"; nothing reads its fields.
/// </summary>
public class GeneratedLicense
{
}
