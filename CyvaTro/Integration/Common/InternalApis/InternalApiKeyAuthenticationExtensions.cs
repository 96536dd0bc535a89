/*
 * Registers the "InternalApiKey" authentication scheme, backed by InternalApiKeyHandler, and the
 * "InternalApiKeyPolicy" policy, which requires a user authenticated by that scheme. The scheme
 * name must match in both places.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CyvaTro.Integration.Common.InternalApis;

public static class InternalApiKeyAuthenticationExtensions
{
    public static void AddInternalApiKeyPolicy (this AuthorizationOptions authorizationOptions)
    {
        authorizationOptions.AddPolicy("InternalApiKeyPolicy", policy =>
        {
            // Because the policy names its scheme, InternalApiKeyHandler runs for endpoints using
            // it even when another scheme is the default.
            policy.AuthenticationSchemes.Add("InternalApiKey");
            policy.RequireAuthenticatedUser();
        });
    }

    public static AuthenticationBuilder AddInternalApiKeyAuthenticationScheme(this AuthenticationBuilder authenticationBuilder)
    {
        return authenticationBuilder.AddScheme<AuthenticationSchemeOptions, InternalApiKeyHandler>(
            authenticationScheme: "InternalApiKey",
            configureOptions: _ => { }
        );
    }

    public static IServiceCollection AddInternalApiKeyAuthentication(
   this IServiceCollection services,
   IConfiguration configuration)
    {
        // AddAuthentication is called without a default scheme, so endpoints reach this handler
        // through the policy.
        services.AddAuthentication().AddInternalApiKeyAuthenticationScheme();
        return services;
    }

}
