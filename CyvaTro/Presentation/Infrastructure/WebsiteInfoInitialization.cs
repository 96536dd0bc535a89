/*
 * A start-up step that can always run. It sets OperationSuccessful only after InitAsync finishes,
 * so an exception from that call leaves the flag false. The addresses are therefore reloaded from
 * Url.json each time this runs.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;

namespace CyvaTro.Presentation.Infrastructure
{
    /// <summary>
    /// Loads the backend addresses (<see cref="IWebsiteInfoDataAccess.InitAsync"/>) with the other start-up initializations.
    /// </summary>
    internal class WebsiteInfoInitialization : IInitialization
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;

        [ImportingConstructor]
        public WebsiteInfoInitialization(IWebsiteInfoDataAccess websiteInfo)
        {
            _websiteInfo = websiteInfo;
        }

        public bool CanExecute => true;

        public bool OperationSuccessful { get; set; }

        public async Task ExecuteAsync()
        {
            await _websiteInfo.InitAsync();
            OperationSuccessful = true;
        }
    }
}
