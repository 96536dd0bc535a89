/*
 * Maps the JSON "generated_licenses" array onto a list of GeneratedLicense entries.
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Libraries.Fenlaza.Models;

public class GeneratedLicenses
{
	[JsonPropertyName("generated_licenses")]
	public List<GeneratedLicense>? List { get; set; }
}
