/*
 * Shapes used with System.Text.Json for a license-right response, wrapped in a "license_right"
 * object.
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Libraries.Fenlaza.Models;

public class LicenseDetailsParent
{
	[JsonPropertyName("license_right")]
	public LicenseDetail? Detail { get; set; }
}

/// <summary>
/// Each property maps to the snake_case key in its attribute. Most date-like fields stay raw
/// strings, and only updated_at and created_at are parsed to DateTime. System.Text.Json throws if
/// the JSON holds null for a non-nullable int or bool. Only user_records and total_licenses, plus
/// the string and DateTime fields, accept null. A key that is missing leaves the default: 0, false
/// or null.
/// </summary>
public class LicenseDetail
{
	[JsonPropertyName("id")]
	public int Id { get; set; }
	[JsonPropertyName("note")]
	public string? Note { get; set; }
	[JsonPropertyName("user_records")]
	public int? UserRecords { get; set; }
	[JsonPropertyName("used_license_count")]
	public int UsedLicenseCount { get; set; }
	[JsonPropertyName("total_license_count")]
	public int TotalLicenseCount { get; set; }
	[JsonPropertyName("valid_until")]
	public string? ValidUntil { get; set; }
	[JsonPropertyName("updated_at")]
	public DateTime? UpdatedAt { get; set; }
	[JsonPropertyName("plan_expiration")]
	public string? PlanExpiration { get; set; }
	[JsonPropertyName("edition_id")]
	public int EditionId { get; set; }
	[JsonPropertyName("plan_start")]
	public string? PlanStart { get; set; }
	[JsonPropertyName("hide_from_reseller")]
	public bool HideFromReseller { get; set; }
	[JsonPropertyName("client_id")]
	public int ClientId { get; set; }
	[JsonPropertyName("total_sdk_licenses")]
	public int TotalSdkLicenses { get; set; }
	[JsonPropertyName("license_expiration")]
	public string? LicenseExpiration { get; set; }
	[JsonPropertyName("created_at")]
	public DateTime? CreatedAt { get; set; }
	[JsonPropertyName("total_licenses")]
	public int? TotalLicenses { get; set; }
	[JsonPropertyName("product_id")]
	public int ProductId { get; set; }
	[JsonPropertyName("payment_date")]
	public string? PaymentDate { get; set; }
	[JsonPropertyName("client_connections")]
	public int ClientConnections { get; set; }
	[JsonPropertyName("reseller_id")]
	public string? ResellerId { get; set; }
	[JsonPropertyName("license_type_id")]
	public int LicenseTypeId { get; set; }
	[JsonPropertyName("paid")]
	public bool Paid { get; set; }
}
