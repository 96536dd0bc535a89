/*
 * Runs a code-entry page with an on-screen keyboard and submits the entered code. The constructor
 * builds the key rows from comma-separated resources. Initialize restores any stored code and
 * routes key-press messages into the SelectedValue setter, which appends characters, inserts a
 * hyphen after the second one, or handles delete. The button command stores the code, looks up the
 * applicant name from the portal or the main API depending on scheduling mode, records a summary
 * and navigates to the authentication page. Dispose removes the key-press subscription.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Efts.Classes;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Models.Messages;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(RegistrationCodePageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RegistrationCodePageViewModel : PageViewModel
    {
        #region Members

        private string _code;
        private string _selectedValue;
        private ICommand _buttonClickedCommand;

        [Import] private IApiService ApiService { get; set; }
        [Import] private IApiPortalService ApiPortalService { get; set; }
        [Import] private IAppStore AppStore { get; set; }
        [Import] private ILogoutService LogoutService { get; set; }

        #endregion

        #region Constructor

        public RegistrationCodePageViewModel()
        {
            // Each row is its resource string upper-cased and split on commas, giving one list
            // entry per key.
            NumberRow = Properties.Resources.AlphanumericControl_Numbers.ToUpper().Split(',').ToList();

            CharacterRowTop = Properties.Resources.AlphanumericControl_CharactersTop.ToUpper().Split(',').ToList();

            CharacterRowMiddle = Properties.Resources.AlphanumericControl_CharactersMiddle.ToUpper().Split(',').ToList();

            CharacterRowBottom = Properties.Resources.AlphanumericControl_CharactersBottom.ToUpper().Split(',').ToList();
            // The delete key is the last key of the bottom row. SelectedValue recognises it by
            // comparing against the same resource, ignoring case.
            CharacterRowBottom.Add(Properties.Resources.AlphanumericControl_Delete.ToUpper());
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            // Starting from the stored code keeps earlier input when the page is shown again. Null
            // becomes empty so the later Length checks and appends work.
            Code = AppStore.RegistrationCode ?? string.Empty;
            // Physical key presses take the same path as on-screen keys, through SelectedValue.
            WeakReferenceMessenger.Default.Register<KeyPressedMessage>(this, (o, e) =>
            {
                SelectedValue = KeyboardHelpers.ParseKey(e.Keys);
            });
        }

        #endregion

        #region Properties

        public List<string> NumberRow { get; set; }

        public List<string> CharacterRowTop { get; set; }

        public List<string> CharacterRowMiddle { get; set; }

        public List<string> CharacterRowBottom { get; set; }

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                if (value == null) return;

                // The result of SetProperty is not checked, so pressing the same key twice still
                // appends it twice.
                SetProperty(ref _selectedValue, value);

                // Example deletes: "AB-" (length 3) loses two characters, the hyphen and the B,
                // leaving "A". "AB-C" becomes "AB-". An empty code stays empty.
                if (_selectedValue.ToUpper() == Properties.Resources.AlphanumericControl_Delete.ToUpper())
                {
                    Code = Code.Length > 0 ? Code.Substring(0, Code.Length == 3 ? Code.Length - 2 : Code.Length - 1) : string.Empty;
                }
                else
                {
                    Code += _selectedValue;

                    // Typing "A" then "B" yields "AB-", and the next character follows the hyphen.
                    if (Code.Length == 2)
                    {
                        Code += "-";
                    }
                }
            }
        }

        #endregion

        public override void Dispose()
        {
            WeakReferenceMessenger.Default.Unregister<KeyPressedMessage>(this);
            base.Dispose();
        }

        /// <summary>
        /// The command is built once and cached. The code is stored before the lookup and reset to
        /// null when no name comes back. Test codes skip the API and get a fixed applicant name.
        /// </summary>
        public ICommand ButtonClickedCommand => _buttonClickedCommand ?? (_buttonClickedCommand = new RelayCommand(async () =>
        {
            try
            {
                if (Code == null) return;

                AppStore.RegistrationCode = Code;

                if (!PreEnrollmentDataService.IsTestCode(Code))
                {
                    var name = AppStore.IsScheduling
                        ? await ApiPortalService.GetApplicantName(Code)
                        : await ApiService.GetApplicantName(Code);

                    if (string.IsNullOrEmpty(name))
                    {
                        AppStore.RegistrationCode = null;

                        AppNavigationService.ShowModal("Appointment not found");

                        return;
                    }

                    AppStore.PreEnrollmentDataSummary = new PreEnrollmentDataSummary { Name = new Name(name) };
                }
                else
                {
                    AppStore.PreEnrollmentDataSummary = new PreEnrollmentDataSummary { Name = new Name("Test Applicant") };
                }
            }
            catch (UnauthorizedAccessException)
            {
                // An UnauthorizedAccessException from either lookup shows a session-expired modal
                // and logs out. Any other exception shows its message and stays on this page.
                AppNavigationService.ShowModal("Session Expired");
                LogoutService.Logout();
                return;
            }
            catch (Exception error)
            {
                AppNavigationService.ShowModal(error.Message);
                return;
            }

            // Reached only after a summary was stored, from either the API branch or the test-code
            // branch.
            AppNavigationService.Navigate(nameof(RegistrationAuthenticationPageViewModel));
        }));
    }
}
