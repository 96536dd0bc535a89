/*
 * Treats every status from 200 through 299 inclusive as success, for example 204 gives true and
 * 302 gives false.
 */
using System.Net;

namespace CyvaTro.Integration.Common.Extensions;

public static class HttpStatusCodeExtensions
{
    public static bool IsSuccessCode(this HttpStatusCode httpStatusCode)
    {
        var code = (int)httpStatusCode;
        return code >= 200 && code <= 299;
    }
}
