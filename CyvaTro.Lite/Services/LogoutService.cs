/*
 * Signs the technician out by nulling the login fields on the shared app store and then clearing
 * its remaining data. It also resets navigation so that the login page is the only history entry.
 */
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Services
{
    public class LogoutService : ILogoutService
    {
        private readonly IAppStore _appStore;

        [ImportingConstructor]
        public LogoutService(IAppStore appStore)
        {
            _appStore = appStore;
        }

        public void Logout()
        {
            _appStore.TechnicianUsername = null;
            _appStore.TechnicianBearerToken = null;
            _appStore.TechnicianSignature = null;
            _appStore.LoginCode = null;

            _appStore.Clear();

            AppNavigationService.Reset("UserLoginPageViewModel");
        }
    }
}
