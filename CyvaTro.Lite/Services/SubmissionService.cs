using CyvaTro.Efts;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.Lite.Services
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SubmissionService : ISubmissionService
    {
        private IAppStore _appStore;
        private IApiService _apiService;
        private IApiPortalService _apiPortalService;

        [ImportingConstructor]
        public SubmissionService(IAppStore _appStore, IApiService _apiService, IApiPortalService _apiPortalService)
        {
            this._appStore = _appStore;
            this._apiService = _apiService;
            this._apiPortalService = _apiPortalService;
        }

        public async Task<string[]> SubmitEFTS(EftsFile eftsFile)
        {
            //Portal
            if (_appStore.IsScheduling)
            {
                var kioskId = await _apiPortalService.SubmitEFTS(eftsFile, _appStore.RegistrationCode);
                return kioskId.Length > 0 ? kioskId : new string[0];
            }
            else
            {
                await _apiService.SubmitEFTS(eftsFile, _appStore.TechnicianUsername);
                return new string[0];
            }
        }
    }
}
