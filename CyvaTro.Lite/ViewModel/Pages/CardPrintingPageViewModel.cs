/*
 * Runs card printing and the follow-up "did it print" prompt. With auto print on, Initialize
 * builds a printer, prints the EFTS file from the service store and then asks; with it off, it
 * only asks. PrintCardAsync and GetPrintResultAsync call each other, and the retry counter is what
 * ends that loop.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Printing.Abstract;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.ViewModel.Pages;

[Export]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardPrintingPageViewModel : PageViewModel
{
	private ICardPrintService? _cardPrinting;
	/// <summary>
	/// Number of reprints allowed before the prompt swaps Retry for Fail: with 3, the user can
	/// reprint three times after the first print.
	/// </summary>
	private const int _maxRetryCount = 3;
	private int _retryCount;
	private readonly CyvaTro.Printing.Concrete.CardPrintSettings _cardPrintSettings;

	[ImportingConstructor]
	public CardPrintingPageViewModel(CyvaTro.Printing.Concrete.CardPrintSettings cardPrintSettings)
	{
		_cardPrintSettings = cardPrintSettings;
	}
	[Import]
	public IAppStore AppStore { get; set; }
	[Import]
	public IApiService ApiService { get; set; }
	[Import]
	public ICardPrintingFactory CardPrintingFactory { get; set; }
	[ImportMany]
	public IEnumerable<ICardLayout> CardLayouts { get; set; }
	[Import]
	private IApiPortalService ApiPortalService { get; set; }

	public override async void Initialize()
	{
		try {
			if (AppStore.PreEnrollmentDataSummary.IsAutoPrint) {
				InitializeCardPrinter();
				await PrintCardAsync();
			}
			else {//auto print off
				// Starting at the limit means the prompt offers only Yes and Fail, so any answer
				// other than Yes goes straight to the failed page.
				_retryCount = _maxRetryCount;
				await GetPrintResultAsync();
			}
		}
		catch (Exception ex) {
			AppNavigationService.ShowModal(ex.Message);
		}
	}
	private void InitializeCardPrinter()
	{
		// Reset so every auto-print run gets the full set of retries.
		_retryCount = 0;

		_cardPrinting = CardPrintingFactory.Create();
		// Copies uses the summary value only when it is above zero; a null summary or 0 copies
		// gives 2. The front layout falls back to the card named "FD258" when no front layout is
		// configured.
		_cardPrinting.PrintingOptions = new CyvaTro.Printing.Concrete.PrintingOptions
		{
			Printer = _cardPrintSettings.DefaultPrinter,
			FrontCardLayout = CardLayouts.FirstOrDefault(x => x.CardName == (_cardPrintSettings.FrontLayout ?? "FD258")),
			BackCardLayout = CardLayouts.FirstOrDefault(x => x.CardName == _cardPrintSettings.BackLayout),
			PrintBackground = _cardPrintSettings.PrintBackground,
			Copies = (AppStore.PreEnrollmentDataSummary?.CardCopies ?? 0) > 0 ? AppStore.PreEnrollmentDataSummary.CardCopies : 2
		};
	}
	private async Task PrintCardAsync()
	{
		try {
			await _cardPrinting.PrintAsync(AppStore.ServiceStore.EftsFileInfo.EftsFile);
		}
		catch (Exception ex) {
			AppNavigationService.ShowModal(ex.Message);
		}
		finally {
			// In finally, so the user is still asked about the result after a print error, once
			// the error modal has been shown.
			await GetPrintResultAsync();
		}
	}
	private async Task GetPrintResultAsync()
	{
		bool? result = AppNavigationService.ShowModal(
			message: "Did your cards print successfully?",
			buttons: new List<ModalButtonTypes>()
			{
				ModalButtonTypes.Yes,
				(_retryCount < _maxRetryCount) ? ModalButtonTypes.Retry : ModalButtonTypes.Fail
			});

		// Only an explicit true counts as success; false or null leads to a retry or to failure.
		if (result == true) {
			await ApiPortalService.AddAppointmentEventAsync(AppStore.RegistrationCode, AppointmentStatus.PrintingSuccessful);
			await ApiPortalService.UpdateShippingAsync(AppStore.RegistrationCode, null);
			AppNavigationService.Navigate(nameof(RatingsPageViewModel));
		}
		else if (_retryCount < _maxRetryCount) {
			// The counter rises before the reprint, so after the third retry the next prompt shows
			// Fail instead of Retry.
			await ApiPortalService.AddAppointmentEventAsync(AppStore.RegistrationCode, AppointmentStatus.PrintingRetried);
			_retryCount++;
			await PrintCardAsync();
		}
		else {
			// Reached once retries are used up, or at once when auto print was off.
			await ApiPortalService.AddAppointmentEventAsync(AppStore.RegistrationCode, AppointmentStatus.PrintingFailed);
			AppNavigationService.Navigate(nameof(PrintingFailedPageViewModel));
		}
	}
}
