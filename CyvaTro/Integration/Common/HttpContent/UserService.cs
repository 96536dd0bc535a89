/*
 * Gives IUserService the current request user's identity name, taken from the HTTP context.
 */
using CyvaTro.Integration.Common.Abstract;

using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace CyvaTro.Integration.Common.HttpContent;

public class UserService : IUserService
{
    private readonly IHttpContextAccessor _httpContext;

    public UserService(IHttpContextAccessor _httpContext)
    {
        this._httpContext = _httpContext;
    }

    public string UserId
    {
        get
        {
            // Null when there is no current request, user or identity.
            return _httpContext.HttpContext?.User?.Identity?.Name;
        }
    }
}
