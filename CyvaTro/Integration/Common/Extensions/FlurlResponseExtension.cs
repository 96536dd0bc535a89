/*
 * Proxies an outgoing HTTP call into the current ASP.NET Core response. Each public overload wraps
 * a Url in a FlurlRequest if needed, sends with any status allowed, and passes the result to
 * ToResponseAsync. ToResponseAsync copies the headers, status code and cookies, then streams the
 * body.
 */
using System.Net.Http;
using Flurl;
using Flurl.Http;
using Microsoft.AspNetCore.Http;

namespace CyvaTro.Integration.Common.Extensions;

public static class FlurlResponseExtension
{
	public static async Task PostResponseAsync(this Url url, object body, HttpResponse httpResponse)
	{
		await new FlurlRequest(url).PostResponseAsync(body, httpResponse);
	}

	public static async Task PostResponseAsync(this IFlurlRequest flurlRequest, object body, HttpResponse httpResponse)
	{
		// AllowAnyHttpStatus makes error statuses come back as responses instead of exceptions, so
		// upstream 4xx and 5xx results reach the client unchanged. A body that is already
		// HttpContent is sent as-is, and any other object is serialized as JSON.
		if (body is System.Net.Http.HttpContent httpContent)
			await flurlRequest.AllowAnyHttpStatus().PostAsync(httpContent).ToResponseAsync(httpResponse);
		else
			await flurlRequest.AllowAnyHttpStatus().PostJsonAsync(body).ToResponseAsync(httpResponse);
	}

	public static async Task PostResponseAsync(this Url url, HttpResponse httpResponse)
	{
		await new FlurlRequest(url).PostResponseAsync(httpResponse);
	}

	public static async Task PostResponseAsync(this IFlurlRequest flurlRequest, HttpResponse httpResponse)
	{
		await flurlRequest.AllowAnyHttpStatus().PostAsync(null)
		   .ToResponseAsync(httpResponse);
	}

	public static async Task GetResponseAsync(this Url url, HttpResponse httpResponse)
	{
		await new FlurlRequest(url).GetResponseAsync(httpResponse);
	}

	public static async Task GetResponseAsync(this IFlurlRequest flurlRequest, HttpResponse httpResponse)
	{
		await flurlRequest.AllowAnyHttpStatus().GetAsync()
			.ToResponseAsync(httpResponse);
	}

	private static async Task ToResponseAsync(this Task<IFlurlResponse> flurlResponse, HttpResponse httpResponse)
	{
		await (await flurlResponse).ToResponseAsync(httpResponse);
	}

	private static async Task ToResponseAsync(this IFlurlResponse flurlResponse, HttpResponse httpResponse)
	{
		// Headers and status are set before any body bytes are written, because ASP.NET Core sends
		// headers once the body starts and they cannot be changed after that. Clearing the headers
		// first drops anything set earlier in the pipeline.
		httpResponse.Headers.Clear();

		// DistinctBy keeps only the first header of each name. Transfer-Encoding is left out
		// because the hosting server sets its own framing for the body it writes.
		foreach (var item in flurlResponse.Headers.DistinctBy(x => x.Name).Where(x => x.Name != "Transfer-Encoding"))
			httpResponse.Headers.AddIfMissing(item.Name, item.Value);

		httpResponse.StatusCode = (int)flurlResponse.StatusCode;

		foreach (var item in flurlResponse.Cookies)
		{
			// Secure is always set to true, whatever the upstream cookie said. SameSite is matched
			// by name, ignoring case, and becomes Unspecified when absent. MaxAge is given in
			// seconds, so 3600 becomes one hour.
			var cookieOptions = new CookieOptions
			{
				Domain = item.Domain,
				MaxAge = item.MaxAge != null ? TimeSpan.FromSeconds(item.MaxAge.Value) : null,
				Expires = item.Expires,
				HttpOnly = item.HttpOnly,
				Path = item.Path,
				SameSite = item.SameSite != null ? Enum.Parse<SameSiteMode>(item.SameSite.ToString()!, true) : SameSiteMode.Unspecified,
				Secure = true
			};
			httpResponse.Cookies.Append(item.Name, item.Value, cookieOptions);
		}

        if (flurlResponse.ResponseMessage.Content is not null)
        {
            var stream = await flurlResponse.ResponseMessage.Content.ReadAsStreamAsync();

            // avoid writing any where from:
            // https://github.com/dotnet/aspnetcore/blob/main/src/Mvc/Mvc.Core/src/FileStreamResultExecutor.cs
            await stream.CopyToAsync(httpResponse.Body);
        }
    }
}
