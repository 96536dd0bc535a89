/*
 * Reads the tenant and client identifiers that callers send in request headers, checking the
 * tenant against the authenticated user's roles.
 */
using Microsoft.AspNetCore.Http;
using CyvaTro.Integration.Common.Exceptions;

namespace CyvaTro.Integration.Common.Extensions;

public static class HttpContextExtensions
{
    /// <summary>
    /// The checks run in order: the Tenant header must be present, the user must be authenticated,
    /// and the user must hold either the "Tenant:All" role or a role named exactly like the header
    /// value. Each failure throws TenantException.
    /// </summary>
    public static string GetTenantFromHeader(this HttpContext httpContext)
    {
        if (!httpContext.Request.Headers.TryGetValue("Tenant", out var tenant))
        {
            throw new TenantException("Tenant value was expected but not passed in headers", showStackTrace: true);
        }
        
        if (!httpContext.User.Identity!.IsAuthenticated)
            throw new TenantException("User is not authenticated", showStackTrace: true);
        
        if (!httpContext.User.IsInRole("Tenant:All") && !httpContext.User.IsInRole(tenant!))
            throw new TenantException("User does not have the associated tenant role", showStackTrace: true);

        return tenant!;
    }

    /// <summary>
    /// A missing or empty Client header gives null. Any other value must be a GUID, since
    /// Guid.Parse throws FormatException otherwise.
    /// </summary>
    public static Guid? GetClientFromHeader(this HttpContext httpContext)
    {
        httpContext.Request.Headers.TryGetValue("Client", out var client);

        if (string.IsNullOrEmpty(client))
            return null;

        return Guid.Parse(client!);
    }

}
