/*
 * Loads the shipping methods for the current pre-enrollment appointment from the card printing
 * service and shows up to three of them as bindable options. Initialize runs from the constructor.
 * It sets a status message, copies the first three summaries into the Option properties and sets
 * PricingVisible, and each description setter also switches its option's visibility. Each of the
 * three commands sends the shipping method at its index back to the service and then calls
 * CloseAction, which the owner of the view model has to set beforehand.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models;
using CyvaTro.UI.Abstract;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel;

/// <summary>
/// Viewmodel for the card shipping page
/// </summary>
[Export(typeof(CardShippingViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardShippingViewModel : ObservableObject
{
    /// <summary>
    /// Both services come in through the MEF constructor, and the data store supplies the
    /// appointment id used for both the lookup and the update.
    /// </summary>
    private readonly IPreEnrollDataStore _preEnrollDataStore;
    private readonly ICardPrintingService _cardPrintingService;

    private string _message;
    /// <summary>
    /// Kept after the options are displayed because the option commands read the method name from
    /// positions 0, 1 and 2 of this array.
    /// </summary>
    private Contracts.Models.Shipping.ShippingSummary[] shippingSummaries;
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

    [ImportingConstructor]
    public CardShippingViewModel(
        IPreEnrollDataStore preEnrollDataStore,
        ICardPrintingService cardPrintingService,
        IMessageBox messageBox)
    {
        this._preEnrollDataStore = preEnrollDataStore;
        this._cardPrintingService = cardPrintingService;

        // Initialize is async void, so the constructor returns as soon as the first await is
        // reached, and the properties fill in later through change notifications.
        Initialize();
    }

    private async void Initialize()
    {
        // Set before the await so the view shows a waiting message while the service call runs.
        Message = "Evaluating shipping method...";

        try
        {
            shippingSummaries = await _cardPrintingService.GetShippingMethodsAsync(_preEnrollDataStore.PreEnrollData.AppointmentId);
        }
        catch (Exception)
        {
            // Any exception from the lookup is folded into the null case, so the user sees the
            // same failure message as for a null result.
            shippingSummaries = null;
        }

        // On this path no Option setter runs and PricingVisible is never set, so every option
        // stays hidden.
        if (shippingSummaries == null)
        {
            Message = "Unable to evaluate shipping methods.";
            return;
        }

        // Each block fills one option only if the array reaches that index. With two summaries,
        // option three keeps its null description and so stays hidden.
        if (shippingSummaries.Length > 0)
        {
            this.Option1Description = shippingSummaries[0].Description;
            this.Option1Priority = shippingSummaries[0].Priority;
            this.Option1Total = shippingSummaries[0].Total;
        }

        if (shippingSummaries.Length > 1)
        {
            this.Option2Description = shippingSummaries[1].Description;
            this.Option2Priority = shippingSummaries[1].Priority;
            this.Option2Total = shippingSummaries[1].Total;
        }

        if (shippingSummaries.Length > 2)
        {
            this.Option3Description = shippingSummaries[2].Description;
            this.Option3Priority = shippingSummaries[2].Priority;
            this.Option3Total = shippingSummaries[2].Total;
        }

        Message = "Select one of the shipping methods below:";
        // Pricing is shown only when the applicant is the one billed, and only once the lookup has
        // succeeded.
        this.PricingVisible = _preEnrollDataStore.PreEnrollData.IsBillApplicant;
    }

    /// <summary>
    /// Prompt Message As NextEnrollment Option
    /// </summary>
    public string Message 
    {
        get => _message;
        // SetProperty raises the change event only when the text actually differs.
        set => SetProperty(ref _message, value);
    }

    /// <summary>
    /// Option one description.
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
                // Visibility follows the description: null or empty hides option one and any text
                // shows it. Assigning the same description again does not reach this line.
                this.Option1Visible = !String.IsNullOrEmpty(value);
            }
        }
    }
    /// <summary>
    /// Option one priority.
    /// </summary>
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
    /// Option one total.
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
    /// <summary>
    /// Option one visible.
    /// </summary>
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
    /// <summary>
    /// Option two description.
    /// </summary>
    public string Option2Description
    {
        get => _option2Description;
        set
        {
            if (_option2Description != value)
            {
                _option2Description = value;
                OnPropertyChanged(nameof(Option2Description));
                // Same visibility rule as option one.
                this.Option2Visible = !String.IsNullOrEmpty(value);
            }
        }
    }
    /// <summary>
    /// Option two priority.
    /// </summary>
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
    /// <summary>
    /// Option two total.
    /// </summary>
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
    /// <summary>
    /// Option two visible.
    /// </summary>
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
    /// <summary>
    /// Option three description.
    /// </summary>
    public string Option3Description
    {
        get => _option3Description;
        set
        {
            if (_option3Description != value)
            {
                _option3Description = value;
                OnPropertyChanged(nameof(Option3Description));
                // Same visibility rule as option one.
                this.Option3Visible = !String.IsNullOrEmpty(value);
            }
        }
    }
    /// <summary>
    /// Option three priority.
    /// </summary>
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
    /// <summary>
    /// Option three total.
    /// </summary>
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
    /// <summary>
    /// Option three visible.
    /// </summary>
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
    /// <summary>
    /// PricingVisible
    /// </summary>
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

    /// <summary>
    /// Option One ClickedCommand
    /// </summary>
    public ICommand Option1ClickedCommand
    {
        get
        {
            // The command is created on first read and cached, so the view always binds the same
            // instance. The lambda reads shippingSummaries when it executes, not when it is
            // created.
            return _Option1ClickedCommand ?? (_Option1ClickedCommand = new RelayCommand(async () =>
            {
                await SaveShippingAsync(this.shippingSummaries[0].ShippingMethod);
            }));
        }
    }

    /// <summary>
    /// Option two ClickedCommand
    /// </summary>
    public ICommand Option2ClickedCommand
    {
        get
        {
            return _Option2ClickedCommand ?? (_Option2ClickedCommand = new RelayCommand(async () =>
            {
                // Sends the second summary's method, and option three below uses index 2 the same
                // way.
                await SaveShippingAsync(this.shippingSummaries[1].ShippingMethod);
            }));
        }
    }

    /// <summary>
    /// Option three ClickedCommand
    /// </summary>
    public ICommand Option3ClickedCommand
    {
        get
        {
            return _Option3ClickedCommand ?? (_Option3ClickedCommand = new RelayCommand(async () =>
            {
                await SaveShippingAsync(this.shippingSummaries[2].ShippingMethod);
            }));
        }
    }

    private async Task SaveShippingAsync(string shippingMethod)
    {
        // The view closes only after the update completes, so if the update throws, CloseAction is
        // not reached.
        await _cardPrintingService.UpdateShippingMethodAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, shippingMethod);
        this.CloseAction.Invoke();
    }

    /// <summary>
    /// Must be assigned by whoever shows this view model before any option command runs, because
    /// SaveShippingAsync invokes it with no null check.
    /// </summary>
    public Action CloseAction { get; set; }
}
