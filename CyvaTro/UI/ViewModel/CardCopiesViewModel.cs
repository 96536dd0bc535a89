/*
 * Lets the user set how many card copies to order for the current appointment, then decides which
 * printing step comes next. The importing constructor seeds Copies from the shared pre-enrollment
 * data store. Accepting saves the count through the card printing service and closes the host
 * window through CloseAction. It then opens the card layout dialog, sends an already chosen
 * shipping method, or opens the shipping dialog. The hosting view must assign CloseAction before
 * AcceptCommand runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Properties;
using CyvaTro.UI.Views.Printing;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel;

[Export(typeof(CardCopiesViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardCopiesViewModel : ObservableObject
{
    private readonly IPreEnrollDataStore _preEnrollDataStore;
        private readonly ICardPrintingService _cardPrintingService;
        private int _copies;

    public CardCopiesViewModel()
    {

    }

    /// <summary>
    /// MEF injects the store and service here, and the first copy count is read from the stored
    /// pre-enrollment data, so the store must already hold that data when the view model is built.
    /// </summary>
    [ImportingConstructor]
    public CardCopiesViewModel(IPreEnrollDataStore preEnrollDataStore, ICardPrintingService cardPrintingService)
    {
        _preEnrollDataStore = preEnrollDataStore;
        _cardPrintingService = cardPrintingService;
        Copies = _preEnrollDataStore.PreEnrollData.CardCopies;
    }

    public int Copies
    {
        get
        {
            return _copies;
        }
        set
        {
            SetProperty(ref _copies, value);
        }
    }

    public ICommand AcceptCommand
        {
            get
            {
                // The count is saved first, then the window closes, and only then does
                // NavigateAsync open the next modal dialog, so the copies dialog is gone before
                // the next one shows.
                return new RelayCommand(async () =>
                {
                    await _cardPrintingService.UpdateCardCopiesAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, Copies);
                    CloseAction.Invoke();
                    await NavigateAsync();
                });
            }
        }

    async Task NavigateAsync()
    {
        // Printing takes priority: when it is available the layout dialog opens and no shipping
        // method is sent, whatever CardShipping holds.
        if (_preEnrollDataStore.PreEnrollData.IsPrintingAvailable == true)
        {
            new CardLayoutDialog().ShowDialog();
            return;
        }
        // A stored shipping method that is neither null nor empty is sent without asking the user;
        // null or empty falls through to the shipping dialog.
        if (_preEnrollDataStore.PreEnrollData.CardShipping is not null and not "")
        {
            await _cardPrintingService.UpdateShippingMethodAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, _preEnrollDataStore.PreEnrollData.CardShipping);
            return;
        }
        new CardShippingDialog().ShowDialog();
    }

        public Action CloseAction { get; set; }
}
