/*
 * Builds a ten-digit phone number from key presses and requests an SMS code for it. Initialize
 * subscribes to KeyPressedMessage and feeds the first key of each message into Value. Value's
 * setter edits the unformatted digits in _rawValue, rebuilds the display text PhoneNumber from
 * them, and enables Next only at exactly ten digits. NextCommand sends the digits in dashed form
 * and moves to the security-code page on success; EmailCommand switches to the email page instead.
 * Dispose unregisters the handler and clears the entered digits.
 */
using System.ComponentModel.Composition;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Extensions;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Models.Messages;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(UserPhoneNumberPageViewModel))] 
    [PartCreationPolicy((CreationPolicy.NonShared))]
    public class UserPhoneNumberPageViewModel : PageViewModel
    {
        #region Dependencies

        [Import]
        IAppStore AppStore { get; set; }

        [Import]
        IApiService ApiService { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Unformatted digits typed so far; PhoneNumber is always derived from this.
        /// </summary>
        string _rawValue;
        Key? _value;
        string _phoneNumber;
        bool _nextEnabled;
        /// <summary>
        /// The formatting in Value's setter covers lengths up to ten, so this limit and those
        /// branches go together.
        /// </summary>
        int _maxInputLength = 10;
        
        ICommand _nextCommand;
        ICommand _emailCommand;
        #endregion

        #region Constructors

        public UserPhoneNumberPageViewModel()
        {
        }
        public override void Initialize()
        {
            
           WeakReferenceMessenger.Default.Register<KeyPressedMessage>(this, (o, e) => 
            {
                // Only the first key of each message is used.
                Value = e.Keys.First();
            });

        }

        public override void Dispose()
        {
            WeakReferenceMessenger.Default.Unregister<KeyPressedMessage>(this);
            // The digits are reset directly, and PhoneNumber is cleared separately, since nothing
            // here rebuilds it from the reset value.
            _rawValue = null;
            Value = null;
            PhoneNumber = null;
            
            base.Dispose();
        }
        #endregion

        #region Properties
        
        public Key? Value 
        {
            get => _value;
            set
            {
                SetProperty(ref _value, value, nameof(Value));

                // Only digits, Enter, Space and Back edit the number; any other key is stored in
                // Value but changes nothing. Enter clears everything, Space and Back drop the last
                // digit ("555" becomes "55") or empty a single digit, and a digit is appended only
                // while fewer than MaxInputLength digits exist.
                if (!(KeyboardHelpers.IsNumber(Value) || Value == Key.Enter  || Value == Key.Space || Value == Key.Back))
                    return;
                
                //logic to input text.
                //if it is delete
                _rawValue = Value switch 
                {
                    Key.Enter => string.Empty,
                    Key.Space when _rawValue?.Length > 1 => _rawValue.Substring(0, _rawValue.Length -1),
                    Key.Back when _rawValue?.Length > 1 => _rawValue.Substring(0, _rawValue.Length -1),
                    Key.Back => string.Empty,
                    Key.Space => string.Empty,
                    _ => (_rawValue ??= string.Empty).Length < MaxInputLength  ? _rawValue + KeyboardHelpers.ParseKey(Value.Value) : _rawValue
                };
                
                // The display is rebuilt by length: "" shows nothing, "55" shows "(55)", "5551"
                // shows "(555) 1", and "5551234" shows "(555) 123 - 4".
                if (_rawValue.Length == 0)
                    PhoneNumber = "";

                if (_rawValue.Length > 0 && _rawValue.Length <= 3)
                    PhoneNumber = $"({_rawValue})";
                
                if (_rawValue.Length > 3 && _rawValue.Length <= 6)
                    PhoneNumber = $"({_rawValue.Substring(0,3)}) {_rawValue.Substring(3)}";

                if (_rawValue.Length > 6 && _rawValue.Length <= 10)
                    PhoneNumber = $"({_rawValue.Substring(0, 3)}) {_rawValue.Substring(3, 3)} - {_rawValue.Substring(6)}";

                //validate
                NextEnabled = _rawValue.Length == 10;
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value, nameof(PhoneNumber));
        }

        public int MaxInputLength 
        {
            get => _maxInputLength;
            set => SetProperty(ref _maxInputLength, value, nameof(MaxInputLength));
        }

        public bool NextEnabled
        {
            get => _nextEnabled;
            set => SetProperty(ref _nextEnabled, value, nameof(NextEnabled));
        }

        #endregion

        #region Commands
        /// <summary>
        /// The command is cached after first use. Next is disabled while the request is pending; on
        /// failure it is re-enabled and an error modal appears.
        /// </summary>
        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new RelayCommand(async () =>
        {
            IsLoading = true;
            NextEnabled = false;

            // The API receives the dashed form produced by FormatPhone rather than the raw digits.
            bool requestSuccessful = await ApiService.RequestCode(FormatPhone(_rawValue));
            if (requestSuccessful)
            {
                AppNavigationService.Navigate(nameof(UserSecurityCodePageViewModel));
                IsLoading = false;
                return;
            }

            IsLoading = false;
            NextEnabled = true;
            AppNavigationService.ShowModal("Error sending SMS");
        }));

        public ICommand EmailCommand => _emailCommand ?? (_emailCommand = new RelayCommand(() =>
        {
            // Offers the email route for receiving the code instead of SMS.
            AppNavigationService.Navigate(nameof(UserEmailPageViewModel));
        }));

        #endregion

        #region Methods        
        /// <summary>
        /// The digits are parsed as a number and laid out with a custom pattern, so "5551234567"
        /// becomes "555-123-4567".
        /// </summary>
        private string FormatPhone(string phone)
        {
            return Convert.ToInt64(phone)
                .ToString("###-###-####");
        }

        #endregion
    }
}
