/*
 * Registers a named Flurl client per host in the global client cache, keyed by the name that Flurl
 * derives from the URL's host.
 */
using Flurl.Http;

namespace CyvaTro.Integration.Common.Extensions;

public static class FlurlHttpExtensions
{
    public static void GetOrSetClientByHost(this string url, Action<Flurl.Http.Configuration.IFlurlClientBuilder> clientBuilderAction)
    {
        var clientName = FlurlHttp.BuildClientNameByHost(new FlurlRequest(url));

        // GetOrAdd uses the builder action only when no client with that name is registered yet,
        // so later calls for the same host keep the first configuration.
        FlurlHttp.Clients.GetOrAdd(clientName, url, clientBuilderAction);
    }
}
