/*
 * Bearer token parsed from JSON, stamped with the UTC time of its construction.
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Concrete;

public class AuthorizationToken
{
    public AuthorizationToken() => DateTime = System.DateTime.UtcNow;
    [JsonPropertyName("access_token")]
    public string AccessToken { get; set; }

    [JsonPropertyName("token_type")]
    public string TokenType { get; set; }

    [JsonPropertyName("expires_in")]
    public int Expiration { get; set; }

    public System.DateTime DateTime { get; set; }
    /// <summary>
    /// Expires 10 seconds early: with expires_in 3600 it reports expired after 3590 seconds, and
    /// zero or negative values report expired at once.
    /// </summary>
    public bool IsExpired => (System.DateTime.UtcNow - DateTime).TotalSeconds >= (Expiration - 10);
}
