/*
 * Asks the operator whether the card printed correctly and records the outcome as an appointment
 * event. Yes logs a successful print, sends a null shipping method and closes the window. No logs
 * a failure, shows a warning and opens the shipping dialog. Retry raises the counter and logs a
 * retry event. The RetryCount setter recomputes CanRetry and RetryText, so the three always change
 * together. The hosting view must assign CloseAction before Yes or No runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Views.Printing;

namespace CyvaTro.UI.ViewModel;

[Export(typeof(CardPrintingViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardPrintingViewModel : ObservableObject
{
    private readonly IPreEnrollDataStore _preEnrollDataStore;
    private readonly ICardPrintingService _cardPrintingService;
    private readonly IMessageBox _messageBox;

    /// <summary>
    /// Limit that CanRetry compares against: retrying is allowed while RetryCount is below 3.
    /// </summary>
    private const int MaxRetries = 3;
    private int _retryCount;

    [ImportingConstructor]
    public CardPrintingViewModel(IPreEnrollDataStore preEnrollDataStore, ICardPrintingService cardPrintingService, IMessageBox messageBox)
    {
        _preEnrollDataStore = preEnrollDataStore;
        _cardPrintingService = cardPrintingService;
        _messageBox = messageBox;
        Initialize();
    }

    void Initialize()
    {
        // Going through the property runs its setter, so CanRetry starts as true and RetryText as
        // "Retry (0 of 3)" instead of the plain "Retry" field default.
        RetryCount = 0;
    }

    public int RetryCount
    {
        get { return _retryCount; }
        set
        {
            SetProperty(ref _retryCount, value);
            // Example: after the third retry RetryCount is 3, CanRetry becomes false and RetryText
            // reads "Retry (3 of 3)".
            CanRetry = _retryCount < MaxRetries;
            RetryText = $"Retry ({_retryCount} of {MaxRetries})";
        }
    }

    private bool _canRetry;
    public bool CanRetry
    {
        get
        {
            return _canRetry;
        }
        set
        {
            SetProperty(ref _canRetry, value);
        }
    }

    private string _retryText = "Retry";
    public string RetryText
    {
        get
        {
            return _retryText;
        }
        set
        {
            SetProperty(ref _retryText, value);
        }
    }

    public ICommand YesCommand
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    await _cardPrintingService.AddAppointmentEventAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, AppointmentStatus.PrintingSuccessful);
                    // The success event is logged before the shipping method is sent as null, and
                    // the window only closes after both calls finish.
                    await _cardPrintingService.UpdateShippingMethodAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, null);

                    CloseAction.Invoke();
                });
            }
        }

    public ICommand NoCommand
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    await _cardPrintingService.AddAppointmentEventAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, AppointmentStatus.PrintingFailed);
                    // Order: the failure event is logged, the warning is shown, the window closes,
                    // and the shipping dialog opens as the route for getting the cards to the
                    // user.
                    _messageBox.ShowWarning($"We sincerely apologize that there were issues printing your fingerprint cards at your appointment.\r\n\r\nClick \"Ok\" to select a shipping method.", "Card Printing Failed");
                    CloseAction.Invoke();
                    new CardShippingDialog().ShowDialog();
                });
            }
        }

    public ICommand RetryCommand
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    // Incrementing through the property refreshes CanRetry and RetryText before
                    // the retry event is logged.
                    RetryCount++;
                    await _cardPrintingService.AddAppointmentEventAsync(_preEnrollDataStore.PreEnrollData.AppointmentId, AppointmentStatus.PrintingRetried);
                });
            }
        }
        public Action CloseAction { get; set; }
    }
