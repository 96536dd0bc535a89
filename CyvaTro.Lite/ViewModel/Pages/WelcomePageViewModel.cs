/*
 * Shows the language choices on the welcome page and, once one is picked, checks the peripherals
 * and runs start-up initializations before moving on to registration. Initialize builds the
 * culture list from the administration settings, or from all cultures, and keeps only those with
 * their own resource set. It also sets the column count and the single-language flag.
 * StartEnrollment applies the chosen culture and gathers every peripheral or initialization
 * problem into one list. It then either shows them all in a modal or navigates to the registration
 * question page.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading;
using CyvaTro.Lite.Properties;
using CyvaTro.Lite.Views.Shared.Content;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(WelcomePageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WelcomePageViewModel : PageViewModel
    {
        private List<CultureSummary> _cultures;
        private int _columns;
        private bool _isSingle;
        /// <summary>
        /// Caps the language grid at three columns.
        /// </summary>
        private readonly int _maxColumns = 3;

        [ImportMany(typeof(CyvaTro.Abstract.IInitialization))]
        private IEnumerable<CyvaTro.Abstract.IInitialization> Initializations { get; set; }

        [Import]
        public PeripheralStatusService PeripheralStatusService { get; set; }

        [Import]
        public CyvaTro.Models.AdministrationSettings AdministrationSettings { get; set; }

        public WelcomePageViewModel()
        {

        }

        public override void Initialize()
        {
            GetAppCultures();
            // With zero or one culture, the page is flagged single-language.
            IsSingle = Cultures.Count <= 1;
        }

        public List<CultureSummary> Cultures
        {
            get => _cultures;
            set
            {
                SetProperty(ref _cultures, value);
                // Columns is the culture count capped at _maxColumns, so 5 cultures give 3 columns
                // and 2 give 2. The list must not be null here, and GetAppCultures always assigns
                // a non-null list.
                Columns = _cultures.Count > _maxColumns ? _maxColumns : _cultures.Count;
            }
        }

        public int Columns {
            get => _columns;
            set => SetProperty(ref _columns, value);
        }

        public bool IsSingle
        {
            get => _isSingle;
            set => SetProperty(ref _isSingle, value);
        }

        /// <summary>
        /// Each read of this property builds a new command. A null or empty language leaves the
        /// current culture in place.
        /// </summary>
        public System.Windows.Input.ICommand StartEnrollment => new RelayCommand<string>(async (language) =>
                    {
                        if (!string.IsNullOrEmpty(language))
                        {
                            // The resource culture and both thread cultures are set, so localized
                            // strings and formatting follow the choice.
                            Resources.Culture = new CultureInfo(language);
                            Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                        }

                        try
                        {
                            // If the status check itself throws, a modal is shown and enrollment
                            // stops before any status is inspected.
                            await PeripheralStatusService.UpdateStatusIndicatorsAsync();
                        }
                        catch
                        {
                            AppNavigationService.ShowModal("There was a problem when testing the environment, please contact technical support at 555-0100.", new List<Enums.ModalButtonTypes> { Enums.ModalButtonTypes.Close });
                            return;
                        }

                        List<string> errors = new List<string>();
                        if (PeripheralStatusService.InternetStatus == IndicatorStatus.Error)
                        {
                            errors.Add("• Network connection not found, please restart and confirm your network connection");
                        }
                        if (PeripheralStatusService.ScannerStatus == IndicatorStatus.Error)
                        {
                            errors.Add("• Fingerprint Scanner not found, please contact technical support at 555-0100.");
                        }
                        if (PeripheralStatusService.PrinterStatus == IndicatorStatus.Error)
                        {
                            errors.Add("• Printer not found, please contact technical support at 555-0100.");
                        }
                        if (PeripheralStatusService.CameraStatus == IndicatorStatus.Error)
                        {
                            errors.Add("• The Camera is currently not available, please contact technical support at 555-0100.");
                        }

                        // Initializations run only when the network check passed, one at a time in
                        // enumeration order, and only those reporting CanExecute. Each failed one
                        // adds the same license message, so two failures add it twice.
                        if (PeripheralStatusService.InternetStatus != IndicatorStatus.Error)
                        {
                            foreach (CyvaTro.Abstract.IInitialization initialization in Initializations)
                            {
                                if (initialization.CanExecute == true)
                                {
                                    await initialization.ExecuteAsync();
                                    if (initialization.OperationSuccessful == false)
                                    {
                                        errors.Add("• Could not download license file, please contact technical support at 555-0100.");
                                    }
                                }
                            }
                        }

                        // Any error, from peripherals or initializations, blocks navigation and is
                        // passed to the modal as its detail list.
                        if (errors.Count > 0 )
                        {
                            AppNavigationService.ShowModal("There are issues with peripherals and/or initializations:", new List<Enums.ModalButtonTypes> { Enums.ModalButtonTypes.Close }, errors);
                        }
                        else
                        {
                            AppNavigationService.Navigate(nameof(RegistrationQuestionPageViewModel));
                        }
                    });

        private void GetAppCultures()
        {
            List<CultureSummary> cultures = new List<CultureSummary>();
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Properties.Resources));
            CultureInfo[] availableCultures;
            try
            {
                // A comma-separated CultureList limits the choices. If any name in it is not a
                // valid culture, the whole list is dropped and every culture is considered
                // instead.
                availableCultures = !String.IsNullOrEmpty(AdministrationSettings?.CultureList) ?
                    AdministrationSettings.CultureList.Split(',').Select(x => new CultureInfo(x)).ToArray() :
                    CultureInfo.GetCultures(CultureTypes.AllCultures);
            } catch
            {
                availableCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            }

            foreach (CultureInfo currentCulture in availableCultures)
            {
                try
                {
                    // The invariant culture is never offered as a choice.
                    if (currentCulture.Equals(CultureInfo.InvariantCulture))
                    {
                        continue;
                    }

                    // tryParents is false, so a culture is listed only when it has its own
                    // resource set, not one inherited from a parent culture.
                    if (rm.GetResourceSet(currentCulture, true, false) != null)
                    {
                        cultures.Add(new CultureSummary { Name = currentCulture.Name, NativeName = currentCulture.NativeName });
                    }
                }
                catch (CultureNotFoundException)
                {
                }
            }

            Cultures = cultures;
        }
    }

    /// <summary>
    /// Holds a culture's name and its display name in its own language, one entry per offered
    /// culture.
    /// </summary>
    public class CultureSummary
    {
        public string Name { get; set; }
        public string NativeName { get; set; }
    }
}
