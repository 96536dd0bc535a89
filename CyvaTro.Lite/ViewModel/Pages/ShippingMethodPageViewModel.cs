/*
 * Shows up to three shipping choices for the stored registration code and saves the one chosen.
 * Initialize loads the summaries from the portal service and copies the first three into three
 * parallel sets of description, priority and total properties. Setting a description also sets its
 * visibility flag, so an option shows only when its description is non-empty. Pricing shows only
 * when the stored summary marks the applicant as billed. Each option command sends its summary's
 * shipping method to the portal and, on success, moves to the ratings page. Failures in loading or
 * saving appear as a modal with the exception message.
 */
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using CyvaTro.Contracts.Models.Shipping;
using CommunityToolkit.Mvvm.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(ShippingMethodPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ShippingMethodPageViewModel : PageViewModel
    {
        #region Imports
        [Import] public IAppStore AppStore { get; set; }

        [Import] private IApiPortalService ApiPortalService { get; set; }
        #endregion

        /// <summary>
        /// Kept in the order returned by the portal. Option N's command reads
        /// shippingSummaries[N-1].
        /// </summary>
        ShippingSummary[] shippingSummaries;
        private string _option1Description;
        private string _option1Priority;
        private decimal _option1Total;
        private bool _option1Visible;
        private string _option2Description;
        private string _option2Priority;
        private decimal _option2Total;
        private bool _option2Visible;
        private string _option3Description;
        private string _option3Priority;
        private decimal _option3Total;
        private bool _option3Visible;
        private bool _pricingVisible;
        private ICommand _Option1ClickedCommand;
        private ICommand _Option2ClickedCommand;
        private ICommand _Option3ClickedCommand;

        #region Constructors

        [ImportingConstructor]
        public ShippingMethodPageViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Being async void, this returns at the first await, and the option properties fill in and
        /// notify later. Exceptions are caught here because an async void method cannot hand them
        /// to a caller.
        /// </summary>
        public override async void Initialize()
        {
            try
            {
                await LoadShippingOptions();
            }
            catch (Exception ex)
            {
                AppNavigationService.ShowModal(ex.Message);
            }
        }

        private async Task LoadShippingOptions()
        {
            // The registration code held in the shared store is the key for the lookup.
            shippingSummaries = await ApiPortalService.GetShippingAsync(AppStore.RegistrationCode);

            // With two summaries, options 1 and 2 are filled, while option 3 keeps a null
            // description, so Option3Visible stays false. Entries past the third are ignored.
            if (shippingSummaries.Length != 0)
            {
                Option1Description = shippingSummaries[0].Description;
                Option1Priority = shippingSummaries[0].Priority;
                Option1Total = shippingSummaries[0].Total;
            }

            if (shippingSummaries.Length > 1)
            {
                Option2Description = shippingSummaries[1].Description;
                Option2Priority = shippingSummaries[1].Priority;
                Option2Total = shippingSummaries[1].Total;
            }

            if (shippingSummaries.Length > 2)
            {
                Option3Description = shippingSummaries[2].Description;
                Option3Priority = shippingSummaries[2].Priority;
                Option3Total = shippingSummaries[2].Total;
            }

            // Set after the options, from the pre-enrollment summary already in the store.
            PricingVisible = AppStore.PreEnrollmentDataSummary.IsBillApplicant;
        }

        /// <summary>
        /// Navigation happens only after the update returns. If it throws, the page stays and shows
        /// the message.
        /// </summary>
        private async Task SaveShippingAsync(string shippingMethod)
        {
            try
            {
                await ApiPortalService.UpdateShippingAsync (AppStore.RegistrationCode, shippingMethod);
                AppNavigationService.Navigate(nameof(RatingsPageViewModel));
            }
            catch (Exception ex)
            {
                AppNavigationService.ShowModal(ex.Message);
            }
        }

        #region Presentation Properties

        /// <summary>
        /// Each setter compares before assigning, so notifications fire only on a real change. This
        /// one also derives visibility: "Standard" makes Option1Visible true, and null or empty
        /// makes it false.
        /// </summary>
        public string Option1Description
        {
            get => _option1Description;
            set
            {
                if (_option1Description != value)
                {
                    _option1Description = value;
                    OnPropertyChanged(nameof(Option1Description));
                    Option1Visible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public string Option1Priority
        {
            get => _option1Priority;
            set
            {
                if (_option1Priority != value)
                {
                    _option1Priority = value;
                    OnPropertyChanged(nameof(Option1Priority));
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric, so replacing 5.0 with 5.00 counts as no change and raises
        /// no notification.
        /// </summary>
        public decimal Option1Total
        {
            get => _option1Total;
            set
            {
                if (_option1Total != value)
                {
                    _option1Total = value;
                    OnPropertyChanged(nameof(Option1Total));
                }
            }
        }

        public bool Option1Visible
        {
            get => _option1Visible;
            set
            {
                if (_option1Visible != value)
                {
                    _option1Visible = value;
                    OnPropertyChanged(nameof(Option1Visible));
                }
            }
        }

        public string Option2Description
        {
            get => _option2Description;
            set
            {
                if (_option2Description != value)
                {
                    _option2Description = value;
                    OnPropertyChanged(nameof(Option2Description));
                    Option2Visible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public string Option2Priority
        {
            get => _option2Priority;
            set
            {
                if (_option2Priority != value)
                {
                    _option2Priority = value;
                    OnPropertyChanged(nameof(Option2Priority));
                }
            }
        }

        public decimal Option2Total
        {
            get => _option2Total;
            set
            {
                if (_option2Total != value)
                {
                    _option2Total = value;
                    OnPropertyChanged(nameof(Option2Total));
                }
            }
        }

        public bool Option2Visible
        {
            get => _option2Visible;
            set
            {
                if (_option2Visible != value)
                {
                    _option2Visible = value;
                    OnPropertyChanged(nameof(Option2Visible));
                }
            }
        }

        public string Option3Description
        {
            get => _option3Description;
            set
            {
                if (_option3Description != value)
                {
                    _option3Description = value;
                    OnPropertyChanged(nameof(Option3Description));
                    Option3Visible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public string Option3Priority
        {
            get => _option3Priority;
            set
            {
                if (_option3Priority != value)
                {
                    _option3Priority = value;
                    OnPropertyChanged(nameof(Option3Priority));
                }
            }
        }

        public decimal Option3Total
        {
            get => _option3Total;
            set
            {
                if (_option3Total != value)
                {
                    _option3Total = value;
                    OnPropertyChanged(nameof(Option3Total));
                }
            }
        }

        public bool Option3Visible
        {
            get => _option3Visible;
            set
            {
                if (_option3Visible != value)
                {
                    _option3Visible = value;
                    OnPropertyChanged(nameof(Option3Visible));
                }
            }
        }

        public bool PricingVisible
        {
            get => _pricingVisible;
            set
            {
                if (_pricingVisible != value)
                {
                    _pricingVisible = value;
                    OnPropertyChanged(nameof(PricingVisible));
                }
            }
        }

        #endregion


        #region Commands

        /// <summary>
        /// Each command is cached on first read with ??=. SaveShippingAsync catches errors from the
        /// save and the navigation itself.
        /// </summary>
        public ICommand Option1ClickedCommand => _Option1ClickedCommand ??= new RelayCommand(async () =>
        {
            await SaveShippingAsync(shippingSummaries[0].ShippingMethod);
        });
        public ICommand Option2ClickedCommand => _Option2ClickedCommand ??= new RelayCommand(async () =>
        {
            await SaveShippingAsync(shippingSummaries[1].ShippingMethod);
        });
        public ICommand Option3ClickedCommand => _Option3ClickedCommand ??= new RelayCommand(async () =>
        {
            await SaveShippingAsync(shippingSummaries[2].ShippingMethod);
        });
        #endregion
    }
}
