/*
 * Authenticates requests by comparing the X-Internal-Api-Key header with the key configured in
 * InternalApiKeySettings. A match produces a principal holding only an authentication-method
 * claim. A missing, blank or wrong key fails, and challenges answer with a bare 401.
 */
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace CyvaTro.Integration.Common.InternalApis;

public sealed class InternalApiKeyHandler : AuthenticationHandler<AuthenticationSchemeOptions>
{
    private readonly InternalApiKeySettings _internalApiKeySettings;

    public InternalApiKeyHandler(
        IOptionsMonitor<AuthenticationSchemeOptions> options,
        ILoggerFactory logger,
        UrlEncoder encoder,
        IOptions<InternalApiKeySettings> internalApiKeySettings)
        : base(options, logger, encoder)
    {
        _internalApiKeySettings = internalApiKeySettings.Value;
    }

    protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        await Task.CompletedTask;
        if (!Request.Headers.TryGetValue("X-Internal-Api-Key", out var apiKeyValues))
        {
            return AuthenticateResult.Fail("Missing internal API key.");
        }

        // When the header is repeated, only its first value is checked.
        var apiKey = apiKeyValues.FirstOrDefault();
        if (string.IsNullOrWhiteSpace(apiKey))
        {
            return AuthenticateResult.Fail("Missing internal API key.");
        }

        if (!IsValid(apiKey))
        {
            return AuthenticateResult.Fail("Invalid internal API key.");
        }

        // The identity counts as authenticated because it carries the scheme name, but it has no
        // name claim, so Identity.Name is null for these callers.
        var claims = new[] { new Claim(ClaimTypes.AuthenticationMethod, "InternalApiKey") };
        var identity = new ClaimsIdentity(claims, Scheme.Name);
        var principal = new ClaimsPrincipal(identity);
        var ticket = new AuthenticationTicket(principal, Scheme.Name);

        return AuthenticateResult.Success(ticket);
    }

    protected override async Task HandleChallengeAsync(AuthenticationProperties properties)
    {
        await Task.CompletedTask;
        // Only the status is set, with no body or WWW-Authenticate header.
        Response.StatusCode = StatusCodes.Status401Unauthorized;
    }

    private bool IsValid(string apiKey)
    {
        // An empty or missing configured key rejects every request rather than matching a blank
        // header.
        if (string.IsNullOrWhiteSpace(_internalApiKeySettings.Key))
        {
            return false;
        }

        return FixedTimeEquals(apiKey, _internalApiKeySettings.Key);
    }

    /// <summary>
    /// Compares the UTF-8 bytes in time that does not depend on where they differ; inputs of
    /// different lengths return false.
    /// </summary>
    private static bool FixedTimeEquals(string left, string right)
    {
        var leftBytes = Encoding.UTF8.GetBytes(left);
        var rightBytes = Encoding.UTF8.GetBytes(right);

        return System.Security.Cryptography.CryptographicOperations.FixedTimeEquals(leftBytes, rightBytes);
    }
}
