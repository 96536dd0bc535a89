/*
 * Redirects Flurl requests through a development API gateway when the environment is Development
 * and leaves them unchanged elsewhere. Configure must run first so the gateway settings are loaded
 * from the DevelopmentApim configuration section.
 */
using System;
using System.Linq;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Configuration;
using CyvaTro.Integration.Common.Models;

namespace CyvaTro.Integration.Common.Extensions;

public static class DeveloperApimFlurlExtensions
{
    private static DevelopmentApimSettings DevelopmentApimSettings { get; set; }

    internal static void Configure(IConfiguration configuration)
    {
        DevelopmentApimSettings = configuration.GetSection($"DevelopmentApim").Get<DevelopmentApimSettings>();
    }
    
    public static IFlurlRequest WithDeveloperApim(this string url, params string[] pathSegments) => WithDeveloperApim(new Url(url), pathSegments);

    public static IFlurlRequest WithDeveloperApim(this Url url, params string[] pathSegments) => WithDeveloperApim(new FlurlRequest(url), pathSegments);

    public static IFlurlRequest WithDeveloperApim(this IFlurlRequest request, params string[] pathSegments)
    {
        if (!EnvironmentExtensions.IsDevelopment)
        {
            return request;
        }

        // The original URL is replaced entirely, not prefixed. Each segment is escaped on its own,
        // so "a b" becomes "a%20b" and a slash inside a segment becomes %2F.
        request.Url = new Url(DevelopmentApimSettings.Url).AppendPathSegments(pathSegments.Select(Uri.EscapeDataString));
        return request.WithHeader(DevelopmentApimSettings.Header, DevelopmentApimSettings.ApiKey);
    }
}
