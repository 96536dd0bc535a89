/*
 * Maps the JSON "licenses" array onto a list of LicenseRight entries.
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Libraries.Fenlaza.Models;

public class LicenseRightParent
{
	[JsonPropertyName("licenses")]
	public List<LicenseRight>? List { get; set; }
}
