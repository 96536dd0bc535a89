/*
 * Initializes a WebView2 control with a user data folder under the program data location, so its
 * browser cache and profile are kept in a fixed place.
 */
using Microsoft.Web.WebView2.Wpf;

using CyvaTro.Persistence.Concrete;

using System.IO;
using System.Threading.Tasks;

namespace CyvaTro.UI.Extensions
{
    public static class WebView2Extensions
    {
        public static async Task EnsureCyvaTroCacheAsync(this WebView2 webView2)
        {
            // Once the core exists, no new environment is created.
            if (webView2.CoreWebView2 is not null)
            {
                // already initialised
                return;
            }

            string cacheDir = Path.Combine(
                FileLocations.ProgramData,
                "CyvaTro",
                "WebViewCache"
            );

            // A null browserExecutableFolder makes WebView2 use the installed runtime.
            var enviro = await Microsoft.Web.WebView2.Core.CoreWebView2Environment
                .CreateAsync(browserExecutableFolder: null, userDataFolder: cacheDir);

            await webView2.EnsureCoreWebView2Async(enviro);
        }
    }
}
