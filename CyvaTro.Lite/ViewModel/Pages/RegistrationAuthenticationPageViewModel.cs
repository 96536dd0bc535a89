/*
 * Collects a month and a day through a single selector list, then uses them with the stored
 * registration code to fetch pre-enrollment data. The selector shows month names first; picking a
 * month switches it to that month's day numbers, and picking a day makes the form valid. Next
 * loads a canned demo summary for a few fixed codes. For any other code it sends the date as MMdd
 * to the portal or API service, depending on whether the app is scheduling. It then stores the
 * result and navigates to the ID document or ID verification page, or shows an error modal.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Flurl.Http;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Properties;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(RegistrationAuthenticationPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RegistrationAuthenticationPageViewModel : PageViewModel
    {
        /// <summary>
        /// One list serves both segments; its contents depend on ActiveSegment.
        /// </summary>
        private List<string> _selectorItems;
        private string _selectedItem;
        private string _day;
        private string _month;
        private string _name;
        private bool _isValid;
        private RegistrationAuthenticationDateSegments _activeSegment;
        private ICommand _segmentClickedCommand;
        private ICommand _backClickedCommand;
        private ICommand _nextClickedCommand;

        /// <summary>
        /// These imports are set by the container after construction, so the constructor only
        /// touches this class's own state.
        /// </summary>
        [Import]
        private IAppStore AppStore { get; set; }

        [Import]
        private IApiService ApiService { get; set; }


        [Import]
        private IApiPortalService ApiPortalService { get; set; }


        /// <summary>
        /// Fills the selector with month names before Initialize runs.
        /// </summary>
        public RegistrationAuthenticationPageViewModel()
        {
            ActivateMonth();
        }

        public override void Initialize()
        {
            // The abbreviated name is shown only when a non-empty full name is present.
            if (!string.IsNullOrEmpty(this.AppStore?.PreEnrollmentDataSummary?.Name?.FullName))
            {
                Name = this.AppStore?.PreEnrollmentDataSummary?.GetAbbreviatedName();
            }
            // Clears any previously chosen month and day each time the page is initialized.
            ActivateMonth();
        }

        #region Props

        public List<string> SelectorItems
        {
            get => _selectorItems;
            set => SetProperty(ref _selectorItems, value);
        }

        /// <summary>
        /// The selected text is a month name or a day number, depending on which segment is active.
        /// </summary>
        public string SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                switch (ActiveSegment)
                {
                    case RegistrationAuthenticationDateSegments.Day:
                        Day = this.SelectedItem;
                        ValidateDate();
                        break;
                    case RegistrationAuthenticationDateSegments.Month:
                        // Day is already null at this point, because only ActivateMonth enters the
                        // Month segment and it clears Day.
                        Month = this.SelectedItem;
                        ActivateDay();
                        break;
                }
            }
        }

        public string Day
        {
            get => _day;
            set => SetProperty(ref _day, value);
        }

        public string Month
        {
            get => _month;
            set => SetProperty(ref _month, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public RegistrationAuthenticationDateSegments ActiveSegment
        {
            get => _activeSegment;
            set => SetProperty(ref _activeSegment, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// "D" is ignored until a month is chosen, since building the day list needs a month to
        /// parse; any value other than "D" or "M" throws.
        /// </summary>
        public ICommand SegmentClickedCommand => _segmentClickedCommand ??= new RelayCommand<string>(name =>
        {
            switch (name)
            {
                case "D":
                    if (this.Month != null)
                    {
                        ActivateDay();
                    }
                    return;
                case "M":
                    ActivateMonth();
                    return;
            }

            throw new Exception("Invalid date focus target: " + (name ?? "null"));
        });


        public ICommand BackClickedCommand => _backClickedCommand ??= new RelayCommand(() =>
        {
            AppNavigationService.NavigateBack();
        });

        public ICommand NextClickedCommand => _nextClickedCommand ??= new RelayCommand(async () =>
        {
            // IsValid is false while the lookup runs and is set back to true on every path that
            // gets past the catches, whatever the date.
            IsValid = false;
            try
            {
                PreEnrollmentDataSummary preEnrollmentDataSummary = null;
                // These codes skip the network, set demo mode and load a fixed summary; "PS-TEST"
                // also sets SkipCapture. They leave HasIdentityDocument unchanged, so the
                // navigation below uses whatever value the store already holds.
                switch (AppStore.RegistrationCode)
                {
                    case "PS-SLAP":
                        AppStore.IsDemoMode = true;
                        preEnrollmentDataSummary = PreEnrollmentDataService.GetDefaultSlap();
                        break;
                    case "PS-ROLL":
                        AppStore.IsDemoMode = true;
                        preEnrollmentDataSummary = PreEnrollmentDataService.GetDefaultRoll();
                        break;
                    case "PS-PRINT":
                        AppStore.IsDemoMode = true;
                        preEnrollmentDataSummary = PreEnrollmentDataService.GetDefaultPrint();
                        break;
                    case "PS-TEST":
                        AppStore.IsDemoMode = true;
                        AppStore.ServiceStore.SkipCapture = true;
                        preEnrollmentDataSummary = PreEnrollmentDataService.GetDefaultTest();
                        break;
                    default:
                        AppStore.IsDemoMode = false;
                        IsLoading = true;
                        try
                        {
                            preEnrollmentDataSummary = await GetPreenrollment();
                        }
                        finally
                        {
                            // Runs before the catch blocks below, so the loading state is cleared
                            // even when the lookup throws.
                            IsLoading = false;
                        }
                        break;
                }

                // A null summary means the service returned nothing, so the generic authentication
                // error is shown.
                if (preEnrollmentDataSummary != null)
                {
                    AppStore.PreEnrollmentDataSummary = preEnrollmentDataSummary;
                    // For live scheduling lookups, GetPreenrollment has just set this from whether
                    // IdNumber is present.
                    if (AppStore.HasIdentityDocument)
                    {
                        AppNavigationService.Navigate(nameof(IDDocumentPageViewModel));
                    }
                    else
                    {
                        AppNavigationService.Navigate(nameof(IDVerificationPageViewModel));
                    }
                }
                else
                {
                    AppNavigationService.ShowModal(Resources.RegistrationAuthenticationPage_AuthError);

                }
            }
            catch (FlurlHttpException ex)
            {
                // Result waits synchronously for the response body; a null result falls back to
                // the resource text.
                AppNavigationService.ShowModal(ex.GetResponseStringAsync()?.Result ?? Resources.RegistrationAuthenticationPage_AuthError);
            }
            catch (Exception ex)
            {
                AppNavigationService.ShowModal(ex.Message ?? Resources.RegistrationAuthenticationPage_AuthError);
            }
            IsValid = true;
        });

        #endregion

        public void OnMessageModalReturn(object result)
        {

        }

        #region Private Methods

        private int MonthToInt()
        {
            // Parses the abbreviated month name with the current culture, the same culture
            // IntToMonth uses; in English, "Mar" gives 3.
            return DateTime.ParseExact(this.Month, "MMM", System.Globalization.CultureInfo.CurrentCulture).Month;

        }

        private int DayToInt()
        {
            // A null or non-numeric Day throws here, and NextClickedCommand's catch turns that
            // into a modal.
            return int.Parse(this.Day);
        }

        private string IntToMonth(int month)
        {
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month);
        }

        private void ActivateDay()
        {
            ActiveSegment = RegistrationAuthenticationDateSegments.Day;
            // Year 2000 is a leap year, so February offers 29 days; "Apr" gives "1" through "30".
            var daysInMonth = DateTime.DaysInMonth(2000, this.MonthToInt());
            this.SelectorItems = Enumerable.Range(1, daysInMonth).Select(x => x.ToString()).ToList();
            ValidateDate();
        }


        private void ActivateMonth()
        {
            ActiveSegment = RegistrationAuthenticationDateSegments.Month;
            this.Month = null;
            this.Day = null;
            this.SelectorItems = Enumerable.Range(1, 12).Select(IntToMonth).ToList();
            ValidateDate();
        }

        private async Task<PreEnrollmentDataSummary> GetPreenrollment()
        {
            // The fixed leap year lets Feb 29 be constructed; Month "Mar" and Day "7" give "0307".
            var date = new DateTime(2000, MonthToInt(), DayToInt(), 0, 0, 0, DateTimeKind.Utc).ToString("MMdd");
            PreEnrollmentDataSummary preenrollmentResponse;
            if (AppStore.IsScheduling)
            {
                preenrollmentResponse = await ApiPortalService.ValidateRegistrationCode(AppStore.RegistrationCode, date);
                if (preenrollmentResponse == null)
                {
                    return null;
                }

                // The real TOT is saved as the transaction type before it is overwritten with
                // "SCHEDULING".
                AppStore.ServiceStore.TransactionType = preenrollmentResponse.TOT;
                AppStore.HasIdentityDocument = preenrollmentResponse.IdNumber != null;
                preenrollmentResponse.TOT = "SCHEDULING";
            }
            else
            {
                preenrollmentResponse = await ApiService.ValidateRegistrationCode(AppStore.RegistrationCode, date);
                if (preenrollmentResponse == null)
                {
                    return null;
                }

                AppStore.ServiceStore.TransactionType = preenrollmentResponse.TOT;
                // A PRINT transaction reporting 0 card copies is given 2.
                if (preenrollmentResponse.TOT == "PRINT" && preenrollmentResponse.CardCopies == 0)
                {
                    preenrollmentResponse.CardCopies = 2;
                }
            }


            return preenrollmentResponse;
        }


        private bool ValidateDay(string value)
        {
            // Accepts null or empty, or an integer from 0 to 31; "32" or "x" return false.
            if (string.IsNullOrEmpty(value) || (int.TryParse(value, out int parseResult) && parseResult >= 0 && !(parseResult > 31)))
            {
                return true;
            }

            return false;
        }

        private bool ValidateMonth(string value)
        {
            // Same rule as ValidateDay, with a range of 0 to 12.
            if (string.IsNullOrEmpty(value) || (int.TryParse(value, out int parseResult) && parseResult >= 0 && !(parseResult > 12)))
            {
                return true;
            }

            return false;
        }

        private void ValidateDate()
        {
            // The day is not checked against the month, because the selector offers only days that
            // exist in the chosen month.
            IsValid = this.Month != null && this.Day != null;
        }

        #endregion
    }
}
