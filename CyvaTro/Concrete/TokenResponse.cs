/*
 * Token response parsed from JSON, with an id, auth and refresh tokens, and a lifetime in seconds.
 */
using System;
using System.Text.Json.Serialization;

namespace CyvaTro.Concrete;

public class TokenResponse
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("auth_token")]
    public string AuthToken { get; set; }

    [JsonPropertyName("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonPropertyName("expires_in")]
    public int ExpiresIn { get; set; }
    
    /// <summary>
    /// Expired when there is no lastUpdated, and otherwise 10 seconds early, measured against
    /// UtcNow: ExpiresIn 900 expires after 890 seconds.
    /// </summary>
    public bool IsExpired(DateTime? lastUpdated) => lastUpdated is null ||
        (DateTime.UtcNow - lastUpdated).Value.TotalSeconds >= (ExpiresIn - 10);
}
