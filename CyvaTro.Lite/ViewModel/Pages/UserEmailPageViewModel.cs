/*
 * Collects an email address from an on-screen keyboard and asks the API to send a login code to
 * it. The constructor builds the keyboard rows by splitting comma-separated resource strings into
 * upper-cased key labels, with a delete key added to the last row. Initialize subscribes to
 * KeyPressedMessage, and each parsed key goes through SelectedValue, whose setter appends to or
 * trims Email and recomputes NextEnabled. Keys only reach the page after Initialize, and Dispose
 * unregisters and clears the entered text. NextClickedCommand sends Email and moves on to the
 * security-code page when the request succeeds.
 */
using System.ComponentModel.Composition;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Extensions;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Models.Messages;
using CyvaTro.Lite.Properties;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(UserEmailPageViewModel))]
    [PartCreationPolicy((CreationPolicy.NonShared))]
    public class UserEmailPageViewModel : PageViewModel
    {
        #region Dependencies

        [Import]
        private IApiService ApiService { get; set; }

        [Import]
        private IAppStore AppStore { get; set; }

        #endregion

        #region Fields

        string _email;
        string _selectedValue;
        bool _nextEnabled = false;

        ICommand _nextClickedCommand;
        ICommand _backClickedCommand;

        #endregion

        #region Constructors

        public UserEmailPageViewModel()
        {
            // Each row is a comma-separated resource string, so a value such as "a,b,c" becomes
            // the labels "A", "B" and "C".
            NumberRow = Resources.KeyboardControl_Numbers.ToUpper().Split(',').ToList();
            CharacterRowTop = Resources.KeyboardControl_CharactersTop.ToUpper().Split(',').ToList();
            CharacterRowMiddle = Resources.KeyboardControl_CharactersMiddle.ToUpper().Split(',').ToList();
            CharacterRowBottom = Resources.KeyboardControl_CharactersBottom.ToUpper().Split(',').ToList();
            // The delete label is an ordinary key here; SelectedValue recognises deletion by
            // comparing the pressed text with the AlphanumericControl_Delete resource, ignoring
            // case.
            CharacterRowBottom.Add(Resources.KeyboardControl_Delete.ToUpper());
        }

        public override void Initialize()
        {

            WeakReferenceMessenger.Default.Register<KeyPressedMessage>(this, (o, e) =>
            {
                // The parsed key text goes through SelectedValue's setter, which performs the
                // edit; a null result is ignored there.
                SelectedValue = KeyboardHelpers.ParseKey(e.Keys);
            });
        }

        public override void Dispose()
        {
            WeakReferenceMessenger.Default.Unregister<KeyPressedMessage>(this);
            SelectedValue = null;
            Email = null;
            NextEnabled = false;

            base.Dispose();
        }

        #endregion

        #region Properties 

        public List<string> NumberRow { get; set; }

        public List<string> CharacterRowTop { get; set; }

        public List<string> CharacterRowMiddle { get; set; }

        public List<string> CharacterRowBottom { get; set; }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, nameof(Email));
        }

        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                // Null is ignored, so Dispose's null assignment leaves Email untouched and does
                // not count as a key press.
                if (value is null)
                    return;

                // The edit below runs even when SetProperty sees no change, so pressing the same
                // key twice still appends it twice.
                SetProperty(ref _selectedValue, value, nameof(SelectedValue));
                // Next is reset first and re-enabled only at three or more characters: "ab" plus
                // "c" enables it, and deleting back to "ab" disables it again.
                NextEnabled = false;
                if (_selectedValue.ToUpper() == Resources.AlphanumericControl_Delete.ToUpper())
                {
                    // Delete on a null or empty Email yields an empty string instead of failing;
                    // otherwise the last character is dropped. Appending to a null Email yields
                    // just the key text.
                    Email = Email?.Length > 0
                        ? Email.Substring(0, Email.Length - 1)
                        : string.Empty;
                }
                else 
                    Email += _selectedValue;

                if (Email.Length >= 3)
                    NextEnabled = true;
            }
        }

        public bool NextEnabled
        {
            get => _nextEnabled;
            set => SetProperty(ref _nextEnabled, value, nameof(NextEnabled));
        }

        /// <summary>
        /// The command is created once and cached. Next is disabled while the request runs so it
        /// cannot be sent twice; on failure Next is restored and an error modal is shown.
        /// </summary>
        public ICommand NextClickedCommand => _nextClickedCommand ?? (_nextClickedCommand = new RelayCommand(async () =>
        {
            IsLoading = true;
            NextEnabled = false;

            bool requestSuccessful = await ApiService.RequestCodeEmail(Email);
            if (requestSuccessful)
            {
                AppNavigationService.Navigate(nameof(UserSecurityCodePageViewModel));
                IsLoading = false;
                return;
            }

            IsLoading = false;
            NextEnabled = true;
            AppNavigationService.ShowModal("Error sending Email");
        }));

        public ICommand BackClickedCommand => _backClickedCommand ?? (_backClickedCommand = new RelayCommand(() =>
        {
            // Back returns to the previous page without clearing the typed email.
            AppNavigationService.NavigateBack();
        }));

        #endregion
    }
}
