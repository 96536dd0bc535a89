/*
 * Sends an EFTS file to one of two back ends depending on whether the app is in scheduling mode.
 * It returns the error messages, with an empty array meaning no errors were reported. Exceptions
 * from either service reach the caller.
 */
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
        public SubmissionService(IAppStore appStore, IApiService apiService, IApiPortalService apiPortalService)
        {
            this._appStore = appStore;
            this._apiService = apiService;
            this._apiPortalService = apiPortalService;
        }

        public async Task<string[]> SubmitEFTS(EftsFile eftsFile)
        {
            //Portal
            if (_appStore.IsScheduling)
            {
                var errors = await _apiPortalService.SubmitEFTS(eftsFile, _appStore.RegistrationCode);
                // In scheduling mode the portal's error list is returned as is when it is
                // non-empty; otherwise a new empty array is returned.
                return errors.Length > 0 ? errors : new string[0];
            }
            else
            {
                await _apiService.SubmitEFTS(eftsFile, _appStore.TechnicianUsername);
                // The non-portal path reports no errors, so an empty array is returned once the
                // awaited call completes without throwing.
                return new string[0];
            }
        }
    }
}
