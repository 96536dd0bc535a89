/*
 * Registers the minimum services needed to render Razor pages and views from a plain service
 * collection, without a web host. The name of the marker type's assembly is given to a hand-made
 * IWebHostEnvironment. That environment is registered before AddMvc, because MVC reads
 * ApplicationName from the collection to choose which assembly's pages and controllers to load.
 * One DiagnosticListener instance is registered as both DiagnosticListener and DiagnosticSource,
 * so every consumer shares one event stream.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.ObjectPool;

namespace CyvaTro.Integration.Common.Extensions;

public static partial class RazorPageServiceCollectionExtensions
{
    public static IServiceCollection AddRazorPageInfrastructure<AssemblyMarker>(this IServiceCollection serviceCollection)
    {
        ArgumentNullException.ThrowIfNull(serviceCollection);

        Type type = typeof(AssemblyMarker);
        var appName = type.Assembly.GetName().Name ?? throw new InvalidOperationException($"Unable to determine the application name for {type.FullName}.");

        var environment = new ConfigurableWebHostEnvironment(appName);
        serviceCollection.AddSingleton<IWebHostEnvironment>(environment);
        serviceCollection.AddSingleton<ObjectPoolProvider, DefaultObjectPoolProvider>();

        var diagnosticSource = new DiagnosticListener("Microsoft.AspNetCore");
        serviceCollection.AddSingleton<DiagnosticSource>(diagnosticSource);
        serviceCollection.AddSingleton<DiagnosticListener>(diagnosticSource);
        serviceCollection.AddLogging();
        serviceCollection.AddMvc();
        return serviceCollection;
    }
    
    private sealed partial class ConfigurableWebHostEnvironment : IWebHostEnvironment
    {
        public string ApplicationName { get; set; }
        public IFileProvider WebRootFileProvider { get; set; }
        public string WebRootPath { get; set; }
        public IFileProvider ContentRootFileProvider { get; set; }
        public string ContentRootPath { get; set; }
        public string EnvironmentName { get; set; }
    }
}
