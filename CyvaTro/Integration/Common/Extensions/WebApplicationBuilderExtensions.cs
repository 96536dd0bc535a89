using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace CyvaTro.Integration.Common.Extensions;

/// <summary>
/// An Extension method for the WebApplication Builder to add in all the default settings and configuration methods
/// </summary>
public static class WebApplicationBuilderExtensions
{
    public static WebApplicationBuilder AddDefaultSettings(this WebApplicationBuilder builder)
    {
        // Sources added later override earlier ones. Environment variables win over user secrets,
        // which win over the environment JSON, which wins over appsettings.json.
        builder.Configuration
            .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
            .AddJsonFile($"appsettings.{builder.Environment.EnvironmentName}.json", optional: true, reloadOnChange: true);

        // User Secrets (for secrets)
        if (builder.Environment.IsDevelopment())
            builder.Configuration.AddUserSecrets(Assembly.GetEntryAssembly());

        // Environment Variables (for production/cloud secrets)
        builder.Configuration.AddEnvironmentVariables();

        return builder;
    }
}
