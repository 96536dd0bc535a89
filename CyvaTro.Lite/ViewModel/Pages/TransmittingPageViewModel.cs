/*
 * Submits the EFTS file from the service store and then routes onward. In demo mode it waits two
 * seconds and skips submission. Otherwise Transmit submits on the UI dispatcher, and an empty
 * error list leads to Navigate. Errors are listed in a Retry/Cancel modal, where Retry calls
 * Transmit again and Cancel restarts navigation. Navigate sends the two card appointment types to
 * the print-copies page and every other type to the ratings page.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.Services;
using CyvaTro.UI.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using System.Threading.Tasks;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.ViewModel.Modals;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(TransmittingPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TransmittingPageViewModel : PageViewModel
    {
        private readonly IAppStore _appStore;
        private readonly ISubmissionService _submissionService;

        [ImportingConstructor]
        public TransmittingPageViewModel(IAppStore appStore, ISubmissionService submissionService)
        {
            _appStore = appStore;
            _submissionService = submissionService;
        }

        #region Methods

        public override async void Initialize()
        {
            if (_appStore.IsDemoMode)
            {
                // Thread.Sleep blocks the calling thread for the full two seconds before
                // navigating.
                Thread.Sleep(2000);
                await Navigate();
                return;
            }

	        Transmit();
        }

		void Transmit()
		{
			DispatcherHelper.UIDispatcher.Invoke(async () =>
			{
				// When the service store or its file info is null, the null-conditional chain
				// passes null to the submission service.
				var errors = await _submissionService.SubmitEFTS(_appStore.ServiceStore?.EftsFileInfo?.EftsFile);
				if (errors.Length == 0)
				{
					await Navigate();
					return;
				}

				// Each error gets its own bulleted line, so errors "A" and "B" give
				// "...file:\r\n•A\r\n•B".
				var modalResults = AppNavigationService.ShowModal(nameof(MessageModalViewModel),
					$"There was an error transmitting the file:\r\n•" + string.Join("\r\n•", errors),
					new List<ModalButton>
					{
						new ModalButton(ModalButtonTypes.Retry, true),
						new ModalButton(ModalButtonTypes.Cancel)
					});

				// Only an explicit true retries; false or null restarts. Each retry runs a fresh
				// submission.
				if (modalResults == true)
				{
					Transmit();
					return;
				}

				AppNavigationService.Restart();
			});
		}

        async Task Navigate()
        {
            await Task.CompletedTask;

            var appointmentType = _appStore.PreEnrollmentDataSummary.AppointmentTypeId;
            
            // The match is exact and case-sensitive against the two appointment type ids.
            if (appointmentType == "FingerprintCards" ||
                appointmentType == "FINRA-Card")
            {
                AppNavigationService.Navigate(nameof(PrintCopiesPageViewModel));
            }
            else
            {
                AppNavigationService.Navigate(nameof(RatingsPageViewModel));
            }
        }

        #endregion
    }
}
