namespace CyvaTro.Libraries.Fenlaza.Models;

/// <summary>
/// An item of "licenses": the same record as "license_right".
/// </summary>
public class LicenseRight : LicenseDetail
{
}
