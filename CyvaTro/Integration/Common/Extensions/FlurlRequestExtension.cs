/*
 * Adds request-building helpers: forwarding the caller's Accept-Language header, appending a
 * controller path, and DELETE calls that put one or two ids into the path.
 */
using System.Net.Http;
using Flurl.Http;
using Microsoft.AspNetCore.Http;

namespace CyvaTro.Integration.Common.Extensions;

public static class FlurlRequestExtension
{
    /// <summary>
    /// The header is added only when there is a current HttpContext with a non-empty
    /// Accept-Language. Otherwise the request goes out unchanged.
    /// </summary>
    public static IFlurlRequest WithAcceptLanguage(this IFlurlRequest request, IHttpContextAccessor httpContextAccessor)
    {
        var acceptLanguage = httpContextAccessor.HttpContext?.Request.Headers.AcceptLanguage.ToString();
        if (!string.IsNullOrEmpty(acceptLanguage))
        {
            request = request.WithHeader("Accept-Language", acceptLanguage);
        }
        return request;
    }
    
    public static IFlurlRequest Controller(this IFlurlRequest request, string controller)
    {
        // Passing false for full encoding leaves slashes unencoded, so "api/orders" adds two path
        // segments. The URL is changed in place.
        request.Url.AppendPathSegment(controller, false);
        return request;
    }

    public static IFlurlRequest Controller(this string url, string controller)
    {
        return new FlurlRequest(url).AppendPathSegment(controller, false);
    }

	public static Task<IFlurlResponse> DeleteAsync(this IFlurlRequest request, object id, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead, CancellationToken cancellationToken = default)
	{
		// The id is appended to this request's own URL, so reusing the same request object for
		// another call keeps the earlier id in the path.
		request.AppendPathSegment(id);
		return request.SendAsync(HttpMethod.Delete, null, completionOption, cancellationToken);
    }

    /// <summary>
    /// The ids are appended in order, giving a path such as /orders/5/lines/2 when the request
    /// already ends in /orders and the ids are 5 and "lines/2".
    /// </summary>
    public static Task<IFlurlResponse> DeleteAsync(this IFlurlRequest request, object id1, object id2, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead, CancellationToken cancellationToken = default)
	{
		request.AppendPathSegments(id1, id2);
		return request.SendAsync(HttpMethod.Delete, null, completionOption, cancellationToken);
    }
}
