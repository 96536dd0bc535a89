/*
 * Shows a confirmation message naming the card layout type from the pre-enrollment summary in the
 * shared app store, and offers back and next navigation. Initialize builds the message from
 * AppStore, so it must run after the store import is set. Next always goes to the card printing
 * page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Printing.Concrete;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages;

[Export]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardLayoutPageViewModel : PageViewModel
{
	[ImportingConstructor]
	public CardLayoutPageViewModel(CardPrintSettings cardPrintSettings)
	{ }
	[Import]
	public IAppStore AppStore { get; set; }
	#region Commands
	private ICommand _backClickedCommand;
	private ICommand _nextCommand;
	#endregion

	public override void Initialize()
	{
		CardLayoutMessage = $"The order being completed is for a {AppStore.PreEnrollmentDataSummary.CardLayoutType}.  Please confirm you have loaded this card in the printer.";
	}

	#region Properties
	private string _cardLayoutMessage;
	public string CardLayoutMessage
	{
		get => _cardLayoutMessage;
		set => SetProperty(ref _cardLayoutMessage, value);
	}
	#endregion

	#region Commands

	/// <summary>
	/// Each command is built on first read and cached in its field, so every binding gets the same
	/// instance.
	/// </summary>
	public ICommand BackClickedCommand => _backClickedCommand
		?? (_backClickedCommand = new RelayCommand(() => AppNavigationService.NavigateBack()));

	public ICommand NextCommand => _nextCommand
		?? (_nextCommand = new RelayCommand(() => AppNavigationService.Navigate(nameof(CardPrintingPageViewModel))));
	#endregion
}
