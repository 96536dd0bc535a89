namespace CyvaTro.Libraries.Fenlaza.Models;

/// <summary>
/// An item of "generated_licenses".
/// </summary>
public class GeneratedLicense
{
}
