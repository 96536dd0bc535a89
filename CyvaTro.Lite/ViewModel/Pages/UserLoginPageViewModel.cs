/*
 * Holds the username field and a login command that moves on to the phone-number page. Every
 * assignment to Username recomputes UsernameValid. Initialize clears the username and marks the
 * shared app store as not being in registration.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Models;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(UserLoginPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UserLoginPageViewModel : PageViewModel
    {
        bool _usernameValid = false;
        string _username;

        [Import]
        public AdministrationSettings AdministrationSettings { get; set; }

        [Import]
        public IAppStore AppStore { get; set;} 

        #region Constructors

        public override void Initialize()
        {
            // Assigning null runs ValidateUsername, so UsernameValid also becomes false.
            Username = null;
            AppStore.IsRegistration = false;
        }
        #endregion
        
        #region Properties
        public bool UsernameValid 
        {
            get => _usernameValid;
            set => SetProperty(ref _usernameValid, value, nameof(UsernameValid));
        }
        
        public string Username
        {
            get => _username;
            set 
            {
                SetProperty(ref _username, value, nameof(Username));
                ValidateUsername();
            }
        }

        #endregion

        #region Commands

        public ICommand LoginCommand
        {
            // A new RelayCommand is returned on every get, and it navigates without consulting
            // UsernameValid.
            get => new RelayCommand(() =>
            {
                AppNavigationService.Navigate(nameof(UserPhoneNumberPageViewModel));
            });
        }

        #endregion

        #region Methods

        private void ValidateUsername()
        {
            // Null or whitespace-only input is invalid: for "  " the trimmed length is 0, and for
            // null the lifted comparison gives false.
            UsernameValid = Username?.Trim().Length > 0;
        }

        #endregion
    }
}
