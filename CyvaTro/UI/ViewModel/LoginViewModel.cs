/*
 * Backs the login screen with localized labels, user name, error text and language choice; the
 * offline, shutdown, online and Active Directory commands are supplied by MEF under contract
 * names. The chosen language is stored in AdministrationSettings. Changing it rebuilds the
 * culture, raises change notifications for the labels and saves the settings. Login outcomes
 * arrive as LoginMessage through the messenger and fill UserName and ErrorMessage.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Models;
using CyvaTro.UI.Messages;
using CyvaTro.UI.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(LoginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LoginViewModel : ViewModelBase
    {
        private readonly AdministrationSettings _administrationSettings;

        [ImportingConstructor]
        public LoginViewModel(AdministrationSettings administrationSettings)
        {
            _administrationSettings = administrationSettings;
            // Applied in the constructor so the first read of any label already uses the saved
            // language; Application.Current.MainWindow must exist at this point.
            SetCulture();

            // Registered with this instance as recipient; each LoginMessage overwrites both the
            // user name and the error text.
            Messenger.Register<object, LoginMessage>(this, (a, r) =>
              {
                  UserName = r.UserName;
                  ErrorMessage = r.ErrorMessage;
              });
        }

        private string _userName;

        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }
        public bool EntraLoginScreen => _administrationSettings.EnableEntraLogin;

        private string _errorMessage;

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public string UserNameLabel => Resources.UserName;

        public string PasswordLabel => Resources.Password;

        public string LanguageLabel => Resources.Language;

        public string WelcomeLabel => Resources.Welcome;

        public string LoginLabel => Resources.Login;

        public string OfflineLabel => Resources.Offline;

        public string ExitLabel => Resources.Exit;

        public string ADLoginLabel => Resources.ADLoginLabel;

        public string ChannelingLogin => Resources.ChannelingLogin;

        public string AdminLogin => Resources.AdminLogin;

        public string Language
        {
            get => _administrationSettings.Language;
            set
            {
                // Same value: nothing to change, notify or save.
                if (_administrationSettings.Language == value)
                {
                    return;
                }

                _administrationSettings.Language = value;
                // The culture changes before the notifications, so re-read labels come from the
                // new resource culture.
                SetCulture();
                OnPropertyChanged("UserNameLabel");
                OnPropertyChanged("PasswordLabel");
                OnPropertyChanged("LanguageLabel");
                OnPropertyChanged("WelcomeLabel");
                OnPropertyChanged("LoginLabel");
                OnPropertyChanged("OfflineLabel");
                OnPropertyChanged("ExitLabel");

                _administrationSettings.Language = Language;
                // Persists the choice so the next start opens in this language.
                _administrationSettings.Save();
            }
        }

        /// <summary>
        /// Keys are culture names usable by CultureInfo and values are display names; a new
        /// dictionary is built on each read.
        /// </summary>
        public Dictionary<string, string> LanguageCollection =>
            new Dictionary<string, string>
            {
                { "en", "English" }, { "fr", "Français" }
            };

        /// <summary>
        /// Applies one culture to resource lookup, the current thread's formatting and UI culture,
        /// the default UI culture for new threads, and the main window's XAML language, which WPF
        /// bindings use for formatting.
        /// </summary>
        private void SetCulture()
        {
            CultureInfo newCulture = new CultureInfo(_administrationSettings.Language);
            Resources.Culture = newCulture;
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
            CultureInfo.DefaultThreadCurrentUICulture = newCulture;
            Application.Current.MainWindow.Language = XmlLanguage.GetLanguage(newCulture.Name);
        }

        /// <summary>
        /// Filled by MEF from exports with these contract names after the constructor has run, so
        /// they are null inside the constructor.
        /// </summary>
        [Import("Offline")]
        public ICommand OfflineCommand { get; set; }

        [Import("Shutdown")]
        public ICommand ShutDownCommand { get; set; }

        [Import("Online")]
        public ICommand OnlineCommand { get; set; }

        [Import("ActiveDirectoryLogin")]
        public ICommand ActiveDirectoryLoginCommand { get; set; }
    }
}
