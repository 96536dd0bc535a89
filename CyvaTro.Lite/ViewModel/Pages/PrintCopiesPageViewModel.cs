/*
 * Lets the user choose how many cards to print, typed as key presses of up to two digits, and
 * allows confirmation only for at least two copies. Confirm stores the count in the pre-enrollment
 * summary and sends it to the portal. It then routes to card layout when printing is available,
 * otherwise to ratings after pushing a known shipping method, or else to shipping method
 * selection. An HTTP failure from either portal call shows a modal and leaves the page in place.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Flurl.Http;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(PrintCopiesPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintCopiesPageViewModel : PageViewModel
    {
        private const int _minCopies = 2;

        private string _rawValue;
        private Key? _value;
        private bool _confirmEnabled;
        private ICommand _confirmCommand;
        private int _cardCopies = _minCopies;

        [ImportingConstructor]
        public PrintCopiesPageViewModel() { }

        [Import] public IAppStore AppStore { get; set; }
        [Import] private IApiPortalService ApiPortalService { get; set; }

        public override void Initialize()
        {
            // Falls back to the two-copy minimum when no summary exists; the CardCopies setter
            // also sets ConfirmEnabled.
            CardCopies = AppStore.PreEnrollmentDataSummary?.CardCopies ?? _minCopies;
        }

        public int CardCopies
        {
            get => _cardCopies;
            set
            {
                SetProperty(ref _cardCopies, value);
                ConfirmEnabled = CardCopies >= _minCopies;
            }
        }

        public Key? Value
        {
            get { return _value; }
            set
            {
                SetProperty(ref _value, value);

                // Keys other than digits, Escape, Delete and Back are stored in Value but do not
                // change the entry.
                if (!KeyboardHelpers.IsNumber(Value) && Value != Key.Escape && Value != Key.Delete && Value != Key.Back)
                    return;
            
                switch (Value)
                {
                    case Key.Escape:
                        _rawValue = string.Empty;
                        break;
                    case Key.Delete :
                    case Key.Back :
                        // Removes the last character; with one character or none, the result is an
                        // empty string.
                        _rawValue = _rawValue?.Length > 1 ? _rawValue.Substring(0, _rawValue.Length-1) : string.Empty;
                        break;
                    default:
                        // Appends the digit only while fewer than two characters are held, so the
                        // count stays within 0 to 99; e.g. "1" followed by 5 gives "15", and any
                        // further digit is dropped.
                        _rawValue = (_rawValue ??= string.Empty).Length < 2 ? _rawValue + KeyboardHelpers.ParseKey(Value.Value) : _rawValue;
                        break;
                }

                // Empty text fails to parse and gives 0, which disables confirmation.
                CardCopies = int.TryParse(_rawValue, out var val) ? val : 0;
            }
        }

        public bool ConfirmEnabled
        {
            get => _confirmEnabled;
            set => SetProperty(ref _confirmEnabled, value);
        }

        public ICommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new RelayCommand(async () =>
        {
            AppStore.PreEnrollmentDataSummary.CardCopies = (short)CardCopies;

            try
            {
                // The summary was updated before this call, so it keeps the new count even if the
                // portal call fails.
                await ApiPortalService.UpdateCardCopiesAsync(AppStore.RegistrationCode, (short)CardCopies);

                await Navigate();
            }
            catch (FlurlHttpException ex)
            {
                AppNavigationService.ShowModal(ex.Message);
            }
        }));

        private async Task Navigate()
        {
            if (AppStore.PreEnrollmentDataSummary.IsPrintingAvailable)
            {
                AppNavigationService.Navigate(nameof(CardLayoutPageViewModel));
                return;
            }

            var shippingMethod = AppStore.PreEnrollmentDataSummary.CardShipping;

            if (!string.IsNullOrEmpty(shippingMethod))
            {
                await ApiPortalService.UpdateShippingAsync(AppStore.RegistrationCode, shippingMethod);

                AppNavigationService.Navigate(nameof(RatingsPageViewModel));
                return;
            }

            AppNavigationService.Navigate(nameof(ShippingMethodPageViewModel));
        }
    }
}
