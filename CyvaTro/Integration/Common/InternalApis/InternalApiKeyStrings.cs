/*
 * Shared names for internal API key authentication: the scheme name, the request header name and
 * the authorization policy name.
 */
namespace CyvaTro.Integration.Common.InternalApis;

public static class InternalApiKeyStrings
{
    public const string AuthenticationScheme = "InternalApiKey";
    public const string HeaderName = "X-Internal-Api-Key";
    public const string PolicyName = "InternalApiKeyPolicy";
}
