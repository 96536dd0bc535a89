/*
 * Resolves the deployment environment name from ASPNETCORE_ENVIRONMENT, then DOTNET_ENVIRONMENT,
 * then a Development default, and reports Production as Green. Each Is property re-reads the
 * variables on every access and compares case-sensitively, so "development" does not count as
 * Development.
 */
using System;

namespace CyvaTro.Integration.Common.Extensions;

public static class EnvironmentExtensions
{
    public const string Development = "Development";
    public const string QA = "QA";
    public const string UAT = "UAT";
    public const string Blue = "Blue";
    public const string Green = "Green";
    public static bool IsDevelopment => Environment == Development;
    public static bool IsQA => Environment == QA;
    public static bool IsUAT => Environment == UAT;
    public static bool IsBlue => Environment == Blue;
    public static bool IsGreen => Environment == Green;

    /// <summary>
    /// Rewrites the process variable so that later readers, including code that reads
    /// ASPNETCORE_ENVIRONMENT directly, see Green instead of Production.
    /// </summary>
    public static void FixEnvironment()
    {
        var environment = System.Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ??
                          System.Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT") ??
                          Development;
        if (environment == "Production")
        {
            System.Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", Green);
        }
    }

    public static string Environment
    {
        get
        {
            var environment = System.Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ??
                              System.Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT") ??
                              Development;
            return environment switch
            {
                "Production" => Green,
                _ => environment
            };
        }
        // Only ASPNETCORE_ENVIRONMENT is written, and because it is read first, any value set here
        // hides DOTNET_ENVIRONMENT. Setting null removes the variable.
        set => System.Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", value);
    }
}
