/*
 * Exposes the backend addresses by reading and writing the shared UrlSettings part, so a change
 * made here is seen by every holder of that instance. The three Apim addresses are not stored.
 * They are built on each read by appending their configured path segment to the Apim base with
 * Flurl.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Flurl;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract.DataAccess;

namespace CyvaTro.Presentation.DataAccess
{
    /// <summary>
    /// The backend addresses, read from the <see cref="UrlSettings"/>; the Apim addresses are the Apim base plus their paths.
    /// </summary>
    [Export(typeof(IWebsiteInfoDataAccess))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class WebsiteInfoDataAccess : IWebsiteInfoDataAccess
    {
        private readonly UrlSettings _urlSettings;

        [ImportingConstructor]
        public WebsiteInfoDataAccess(UrlSettings urlSettings)
        {
            _urlSettings = urlSettings;
        }

        public async Task InitAsync()
        {
            await Task.CompletedTask;
            // A new UrlSettings reads Url.json in its constructor. Copying it in refreshes the
            // shared instance from disk, or resets it to the defaults when there is no file.
            _urlSettings.Copy(new UrlSettings());
        }

        public string Api { get => _urlSettings.Api; set => _urlSettings.Api = value; }

        public string Apim { get => _urlSettings.Apim; set => _urlSettings.Apim = value; }

        public string ApimEnrollment => FromApim(_urlSettings.ApimEnrollmentPath);

        public string ApimEfts => FromApim(_urlSettings.ApimEftsPath);

        public string ApimMyCard => FromApim(_urlSettings.ApimMyCardPath);

        public string Appointment { get => _urlSettings.Appointment; set => _urlSettings.Appointment = value; }

        public string ChannelingApi { get => _urlSettings.ChannelingApi; set => _urlSettings.ChannelingApi = value; }

        public bool IsDevelopment => EnvironmentExtensions.IsDevelopment;

        private string FromApim(string path)
        {
            // An empty base is returned as it is, and an empty path gives the bare base. Example:
            // base a/b with path efts gives a/b/efts.
            if (string.IsNullOrEmpty(Apim)) return Apim;
            return string.IsNullOrEmpty(path) ? Apim : Apim.AppendPathSegment(path).ToString();
        }
    }
}
