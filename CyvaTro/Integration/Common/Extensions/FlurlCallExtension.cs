/*
 * Flurl call helpers for a single retry. CanRetry allows one retry per request, tracked by a
 * Retry-Attempt header, RetryAsync resends the request and replaces the failed response, and
 * IsUnauthorized checks for status 401.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;

namespace CyvaTro.Integration.Common.Extensions;

public static class FlurlCallExtension
{
    public static bool CanRetry(this FlurlCall call)
    {
        if (call.Request.Headers.TryGetFirst("Retry-Attempt", out var val))
        {
            if (val == "1")
            {
                return false;
            }
        }
        // The header stays on the request, so a later CanRetry on the same request returns false.
        call.Request.WithHeader("Retry-Attempt", "1");
        return true;
    }

    public static async Task RetryAsync(this FlurlCall call)
    {
        var response = await call.Request.SendAsync(call.Request.Verb, call.Request.Content);
        // Setting ExceptionHandled stops Flurl from throwing the original failure once the handler
        // returns.
        call.ExceptionHandled = true;
        call.Response = response;
    }

    public static bool IsUnauthorized(this FlurlCall call)
    {
        return call.HttpResponseMessage?.StatusCode == HttpStatusCode.Unauthorized;
    }
}
