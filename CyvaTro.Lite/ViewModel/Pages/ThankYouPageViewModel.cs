/*
 * Ends a session from a final page. Initialize subscribes to inactivity messages and starts the
 * inactivity monitor, and both an inactivity message and the finish command lead to Finish. Finish
 * stops the monitor, then either logs out, when settings ask for logout after submission, or
 * restarts navigation. Dispose removes every messenger registration and stops the monitor.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.Services;
using CyvaTro.Messages;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.Models;
using CyvaTro.UI.Abstract;

namespace CyvaTro.Lite.ViewModel.Pages
{
	[Export(typeof(ThankYouPageViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class ThankYouPageViewModel : PageViewModel
	{
		readonly AdministrationSettings _administrationSettings;
		readonly ILogoutService _logoutService;
        readonly IInactivityMonitorService _inactivityMonitorService;
        ICommand _activityCommand;
		ICommand _finishClickedCommand;
		
		#region Constructors

		public ThankYouPageViewModel()
		{
		}

		/// <summary>
		/// MEF builds the page through this constructor. The parameterless one leaves all three
		/// fields null.
		/// </summary>
		[ImportingConstructor]
		public ThankYouPageViewModel(AdministrationSettings administrationSettings,
		                             ILogoutService logoutService,
                                     IInactivityMonitorService inactivityMonitorService)
		{
			_administrationSettings = administrationSettings;
			_logoutService = logoutService;
            _inactivityMonitorService = inactivityMonitorService;
		}

		#endregion

        public override void Initialize()
		{
			// Clearing first keeps a repeated Initialize from registering the same message type
			// twice, which WeakReferenceMessenger rejects with an exception.
			WeakReferenceMessenger.Default.UnregisterAll(this);
			WeakReferenceMessenger.Default.Register<InactivityDetectedMessage>(this, (r, m) =>
            {
                HandleInactivity();
            });

            _inactivityMonitorService.Start();
		}

        
        public override void Dispose()
		{
			WeakReferenceMessenger.Default.UnregisterAll(this);

			_inactivityMonitorService.Stop();
		}

		#region Commands

		public ICommand FinishClickedCommand => _finishClickedCommand ?? (_finishClickedCommand = new RelayCommand(Finish));
        #endregion
        
        #region Methods

        void HandleInactivity()
        {
            Finish();
        }

        void Finish()
        {
            // The monitor stops first, whether Finish came from the button or from inactivity.
            _inactivityMonitorService?.Stop();

            // The logout path returns early, so Restart runs only when logout after submission is
            // off.
            if (_administrationSettings.LogoutAfterSubmission)
			{
				_logoutService.Logout();
				return;
			}

			AppNavigationService.Restart();
		}

		#endregion
	}
}
