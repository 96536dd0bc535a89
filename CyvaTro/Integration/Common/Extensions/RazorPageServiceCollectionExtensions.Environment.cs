using Microsoft.Extensions.FileProviders;

namespace CyvaTro.Integration.Common.Extensions;

public static partial class RazorPageServiceCollectionExtensions
{
    private sealed partial class ConfigurableWebHostEnvironment
    {
        /// <summary>
        /// The application named, in the environment the process runs in, with its content and web roots at the application's folder.
        /// </summary>
        public ConfigurableWebHostEnvironment(string appName)
        {
            ApplicationName = appName;
            EnvironmentName = EnvironmentExtensions.Environment;
            // Both roots, and both file providers, point at the folder the application runs from.
            ContentRootPath = WebRootPath = AppContext.BaseDirectory;
            ContentRootFileProvider = WebRootFileProvider = new PhysicalFileProvider(AppContext.BaseDirectory);
        }
    }
}
