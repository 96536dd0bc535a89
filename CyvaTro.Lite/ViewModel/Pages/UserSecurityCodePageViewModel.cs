/*
 * Takes a six-digit login code, typed or pasted, logs the technician in with it and then prepares
 * the station. NextCommand calls LoginUser and stores the returned username, token, signature and
 * code in the shared app store. It then fetches an APIM key, reports the station version, applies
 * remote station settings and loads survey reasons. Finally it opens the signature page or resets
 * navigation to the welcome page. GetRemoteSettings applies printer, full-screen and logout
 * settings and passes any logo URL to TryUpdateLogoAsync, which stores the image in the custom
 * theme and restarts the app when no theme existed before. Typing and pasting both fill Code, and
 * a complete paste runs the command itself.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Settings;
using static CyvaTro.Integration.Common.Extensions.FlurlExtension;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Extensions;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Models.Messages;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.Views.Pages;
using CyvaTro.Models;
using CyvaTro.Presentation;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.UI.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(UserSecurityCodePageViewModel))]
    [PartCreationPolicy((CreationPolicy.NonShared))]
    public class UserSecurityCodePageViewModel : PageViewModel
    {
        #region Dependencies

        [Import]
        private IAppStore AppStore { get; set; }

        [Import]
        private IApiService ApiService { get; set; }

        [Import]
        private IApiPortalService ApiPortalService { get; set; }

        [Import]
        private AdministrationSettings AdministrationSettings { get; set; }
        
        [Import]
        private CardPrintSettings CardPrintSettings { get; set; }
        
        [Import]
        private IEventWriter EventWriter { get; set; }

        [Import]
        private IFileLocations FileLocations { get; set; }

        [Import]
        private IThemeSupport ThemeSupport { get; set; }

        [Import]
        public RestartService RestartService { get; set; }

        #endregion

        #region Fields

        Key? _value;
        string _code;
        bool _nextEnabled = false;
        /// <summary>
        /// One limit serves both typing, where digits stop being appended at six, and pasting,
        /// where it decides auto-submit.
        /// </summary>
        int _maxInputLength = 6;

        ICommand _nextCommand;

        #endregion

        #region Constructors

        public UserSecurityCodePageViewModel()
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
            Value = null;
            Code = null;

            base.Dispose();
        }
        #endregion
        /// <summary>
        /// Keeps only the digits of pasted text, so "12-34 56" becomes "123456". Text with no
        /// digits changes nothing.
        /// </summary>
        public void HandlePastedCode(string pastedCode)
        {
            if (string.IsNullOrWhiteSpace(pastedCode)) return;

            var digitsOnly = new string(pastedCode.Where(char.IsDigit).ToArray());
            if(string.IsNullOrEmpty(digitsOnly)) return;

            // Auto-submit needs exactly MaxInputLength digits. A paste with more digits still
            // fills Code through SafeSubString but leaves Next disabled, so nothing is sent.
            var shouldExecuteNext = digitsOnly.Length == MaxInputLength;
            Code = digitsOnly.SafeSubString(0, MaxInputLength);
            NextEnabled = shouldExecuteNext;
            
            if (!NextEnabled)
                return;
            
            // The command is run directly; NextCommand does not check NextEnabled itself, so the
            // guard above is what prevents submitting a partial code.
            NextCommand.Execute(null);

        }
        
        #region Properties 
        
        public Key? Value 
        {
            get => _value;
            set
            {
                SetProperty(ref _value, value, nameof(Value));

                // Same key filter as typing: other keys are stored in Value but do not touch Code.
                // The switch matches the phone page, for example "12345" plus "6" gives "123456"
                // and enables Next, and a seventh digit is ignored because the length is no longer
                // below six.
                if (!(KeyboardHelpers.IsNumber(Value) || Value == Key.Enter  || Value == Key.Space || Value == Key.Back))
                    return;
                

                //logic to input text.
                //if it is delete
                Code = Value switch 
                {
                    Key.Enter => string.Empty,
                    Key.Space when Code?.Length > 1 => Code.Substring(0, Code.Length -1),
                    Key.Back when Code?.Length > 1 => Code.Substring(0, Code.Length -1),
                    Key.Back => string.Empty,
                    Key.Space => string.Empty,
                    _ => (Code ??= string.Empty).Length < MaxInputLength  ? Code + KeyboardHelpers.ParseKey(Value.Value) : Code
                };

                //validate
                NextEnabled = Code?.Length >= MaxInputLength;
            }
        }

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value, nameof(Code));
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
        /// Next is disabled for the whole login so the code cannot be sent twice. Only
        /// UnauthorizedAccessException is handled below, and it restores the button.
        /// </summary>
        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new RelayCommand(async () =>
        {
            IsLoading = true;
            NextEnabled = false;

            try 
            {
                var user = await ApiService.LoginUser(Code);

                // Loading is cleared right after login succeeds, before the follow-up calls, which
                // run without the indicator.
                IsLoading = false;
                AppStore.TechnicianUsername = user.UserName; 
                AppStore.TechnicianBearerToken = user.Token; 
                AppStore.TechnicianSignature = user.SignatureData;
                // The code and credentials are written to the shared store before later calls,
                // such as the APIM key request, are made.
                AppStore.LoginCode = Code;

                await ApiService.GetApimKeyAsync();

                try
                {
                    // A version update failure raised as ApplicationException shows a closable
                    // modal, and the rest of the login still continues.
                    await ApiService.UpdateStationVersionAsync(AdministrationSettings.Location);
                }
                catch(ApplicationException ap)
                {
                    AppNavigationService.ShowModal(ap.Message, new List<ModalButtonTypes>{ ModalButtonTypes.Close });
                }

                await GetRemoteSettings();
               
                try
                {
                    // Failing to load survey reasons is only logged and does not stop the login.
                    this.AppStore!.SurveyReasons = await ApiPortalService.GetAppointmentSurveyReasons();
                }
                catch (Exception)
                {
                    this.EventWriter.Write("Unable to get Survey Reasons");
                }

                // Users without a stored signature must create one first; everyone else gets a
                // navigation reset to the welcome page.
                if (!user.HasSignature)
                {
                    AppNavigationService.Navigate(nameof(UserSignaturePageViewModel));
                    return;
                }

                AppNavigationService.Reset(nameof(WelcomePageViewModel));
            }
            catch(UnauthorizedAccessException e)
            {
                // On rejection, Next is re-enabled so the same code can be retried. A modal result
                // of true navigates to the login page; any other result keeps this page.
                NextEnabled = true;
                IsLoading = false;
                if(AppNavigationService.ShowModal("Login Failed" + System.Environment.NewLine + e.Message, new List<ModalButtonTypes>{ModalButtonTypes.Retry, ModalButtonTypes.Cancel}) == true)
                {
                    AppNavigationService.Navigate(nameof(UserLoginPageViewModel));
                }
            }
        }));


        /// <summary>
        /// The station printer is updated first. If the station settings come back null, nothing
        /// else is applied.
        /// </summary>
        private async Task GetRemoteSettings()
        {
            await ApiPortalService.UpdateStationPrinter();
         
            var remoteSettings = await ApiPortalService.GetStationSettings();
            if (remoteSettings != null)
            {
                if (remoteSettings.HasPrintingServices)
                {
                    // The capabilities are replaced by printer-only when printing is offered and
                    // left unchanged otherwise.
                    AppStore.Capabilities = new[] { DeviceServices.Printer };
                }

                if (string.IsNullOrWhiteSpace(remoteSettings.PrinterName) is false)
                {
                    // A blank remote printer name keeps the locally saved default printer.
                    this.CardPrintSettings.DefaultPrinter = remoteSettings.PrinterName;
                    this.CardPrintSettings.Save();
                }
                
                AdministrationSettings.FullScreen = remoteSettings.FullScreen;
                AdministrationSettings.LogoutAfterSubmission = remoteSettings.LogoutAfterSubmission;
                AdministrationSettings.Save();
                // The start window is cast to MainWindow so the full-screen setting takes effect
                // immediately, not only on the next start.
                var mainWindowViewModel = ((MainWindow)App.StartWindow).ViewModel;
                if (AdministrationSettings.FullScreen)
                {
                    mainWindowViewModel.SetMaximizedScreen();
                }
                else
                {
                    mainWindowViewModel.SetNormalScreen();
                }
                

                if (remoteSettings.LogoUrl != null)
                {
                    await this.TryUpdateLogoAsync(remoteSettings.LogoUrl);
                }
            }
        }

        private async Task TryUpdateLogoAsync(string logoUrl)
        {
            try
            {
                // Relative or malformed URLs are skipped without any message.
                if (!Uri.TryCreate(logoUrl, UriKind.Absolute, out var uri))
                {
                    return;
                }

                var dictionary = this.ThemeSupport.GetCustomTheme();
                // Whether a theme existed is recorded before an empty dictionary is substituted;
                // this decides whether a restart is needed.
                var hadTheme = dictionary != null;
                dictionary = dictionary ?? new ResourceDictionary();
                // The file extension comes from the URL path, so "/img/logo.svg" saves as
                // "Logo.svg", and a path without an extension saves as "Logo.png".
                var extension = Path.GetExtension(uri.AbsolutePath);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    extension = ".png";
                }

                var logoFilePath = Path.Combine(this.FileLocations.ThemeDirectory, $"Logo{extension}");
                // The download happens before the directory or file is touched, so a failed
                // request leaves the theme directory unchanged.
                var bytes = await logoUrl.GetBytesAsync();
                
                if (Directory.Exists(this.FileLocations.ThemeDirectory) == false)
                {
                    Directory.CreateDirectory(this.FileLocations.ThemeDirectory);
                }

                await File.WriteAllBytesAsync(logoFilePath, bytes);
                // The logo resource is replaced with an Image that loads the saved file, scaled
                // uniformly.
                dictionary["CyvaTroLogo_Vector"] = new Image
                {
                    Source = new BitmapImage(new Uri(logoFilePath, UriKind.Absolute)),
                    Stretch = Stretch.Uniform
                };
                this.ThemeSupport.SaveCustomTheme(dictionary);

                // Only a station that had no theme before is restarted; an existing theme just
                // gets the updated logo without a restart.
                if (hadTheme == false)
                {
                    AppNavigationService.ShowModal("A theme has been downloaded for this station. The app will now restart to apply the theme.");
                    this.RestartService.RestartApplication();
                }
            }
            catch (FlurlHttpException e)
            {
                // HTTP failures log the response's error text, and any other failure logs the
                // exception. Neither is shown to the user, and login continues.
                var msg = await e.GetResponseErrorAsync();
                this.EventWriter.Write(msg, "Error setting theme", EventLogEntryType.Error);
            }
            catch (Exception e)
            {
                this.EventWriter.Write(e, "Error setting theme", EventLogEntryType.Error);
            }
        }
        #endregion
    }
}
