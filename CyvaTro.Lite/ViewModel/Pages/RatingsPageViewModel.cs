/*
 * Drives a two-question rating page, one question in the Software survey category and one in
 * CustomerService. Initialize groups the store's survey reasons into per-category lookup tables
 * keyed by rating value. Setting a rating above zero rebuilds that question's checklist of reasons
 * from its table. Finish submits both ratings, each with its checked reasons joined by commas,
 * when at least one rating is above zero. It then resets all state and navigates to the thank-you
 * page, whether or not the submission succeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Models;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Model.Controls;
using AppointmentRating = CyvaTro.Contracts.Models.Appointment.AppointmentRating;
using AppointmentSurvey = CyvaTro.Contracts.Models.Appointment.AppointmentSurvey;

namespace CyvaTro.Lite.ViewModel.Pages;

/// <summary>
/// NonShared means the container hands out a new instance for each import rather than one shared
/// page model.
/// </summary>
[Export(typeof(RatingsPageViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class RatingsPageViewModel : PageViewModel
{
    private readonly IApiPortalService _apiPortalService;

    private readonly IAppStore _appStore;

    private readonly IEventWriter _eventWriter;

    private int _q1Rating;
    private int _q2Rating;
    private bool _showRatings;
    private bool _showQ1Reasons;
    private bool _showQ2Reasons;
    private ObservableCollection<CheckListItem> _q1Reasons = new();
    private ObservableCollection<CheckListItem> _q2Reasons = new();

    private ICommand _finishClickedCommand;

    private readonly AppointmentSurveyReason[] _testReasons =
    [
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.Software, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 1, Reason = "Bad" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 2, Reason = "Bad 2" },
        new AppointmentSurveyReason { Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = 2, Reason = "Bad 2" }
    ];

    /// <summary>
    /// Only the importing constructor assigns the service fields; with this constructor they stay
    /// null, and Initialize and Finish dereference them.
    /// </summary>
    public RatingsPageViewModel()
    {
    }

    [ImportingConstructor]
    public RatingsPageViewModel(AdministrationSettings administrationSettings, ILogoutService logoutService,
        IApiPortalService apiPortalService, IAppStore appStore, IEventWriter eventWriter,
        IInactivityMonitorService inactivityMonitorService)
    {
        _apiPortalService = apiPortalService;
        _appStore = appStore;
        _eventWriter = eventWriter;
    }

    public override void Initialize()
    {
        // Navigate does not end the method, so the reset and the table building below still run
        // when the page is skipped.
        if (!_appStore.IsScheduling || !_appStore.PreEnrollmentDataSummary.IsRatingsVisible)
        {
            AppNavigationService.Navigate(nameof(ThankYouPageViewModel));
        }

        // Setting a rating to 0 only hides the reasons and does not replace the collections, so
        // these explicit clears are what empty lists left from an earlier visit.
        Q1Reasons.Clear();
        Q2Reasons.Clear();

        // The ratings are reset before the tables are rebuilt; this order works because a rating
        // of 0 never touches Q1RatingReasons or Q2RatingReasons.
        Q1Rating = 0;
        Q2Rating = 0;

        // Example: Software reasons (rating 1, "Slow") and (1, "Crashed") become {1: [Crashed,
        // Slow]}, with items sorted by name. Duplicate reason texts stay duplicated, and a null
        // SurveyReasons gives an empty dictionary, so the setters' TryGetValue still works.
        Q1RatingReasons = _appStore.SurveyReasons?
            .Where(x => x.Category == Contracts.Enums.SurveyCategory.Software)
            .GroupBy(x => x.Rating)
            .ToDictionary(g => g.Key, g => g.Select(x => new CheckListItem { Name = x.Reason }).OrderBy(x => x.Name).ToArray()) ??
            [];
        Q2RatingReasons = _appStore.SurveyReasons?
            .Where(x => x.Category == Contracts.Enums.SurveyCategory.CustomerService)
            .GroupBy(x => x.Rating)
            .ToDictionary(g => g.Key, g => g.Select(x => new CheckListItem { Name = x.Reason }).OrderBy(x => x.Name).ToArray()) ??
            [];
    }

    /// <summary>
    /// Maps a rating value to the checklist items offered for it; the rating setters read it and
    /// Finish clears it.
    /// </summary>
    public Dictionary<int, CheckListItem[]> Q1RatingReasons { get; set; }
    public Dictionary<int, CheckListItem[]> Q2RatingReasons { get; set; }

    public int Q1Rating
    {
        get => _q1Rating;
        set
        {
            // The lines after SetProperty run even when the value is unchanged, so re-selecting
            // the same rating rebuilds the list.
            SetProperty(ref _q1Rating, value);
            // Example: 0 hides the reasons and leaves Q1Reasons as it was; 2 shows the items keyed
            // 2, or an empty list if there are none.
            ShowQ1Reasons = Q1Rating > 0;
            if (Q1Rating > 0 && ShowQ1Reasons)
            {
                var checkItems = new ObservableCollection<CheckListItem>();
                if (Q1RatingReasons.TryGetValue(Q1Rating, out var reasons))
                {
                    foreach (var checkItem in reasons)
                    {
                        checkItems.Add(checkItem);
                    }
                }
                // The collection is replaced rather than edited, which raises a property change
                // for the whole list.
                Q1Reasons = checkItems;

            }
        }
    }

    /// <summary>
    /// Mirrors Q1Rating, using Q2RatingReasons and the CustomerService category.
    /// </summary>
    public int Q2Rating
    {
        get => _q2Rating;
        set
        {
            SetProperty(ref _q2Rating, value);
            ShowQ2Reasons = Q2Rating > 0;
            if (Q2Rating > 0 && ShowQ2Reasons)
            {
                var checkItems = new ObservableCollection<CheckListItem>();
                if (Q2RatingReasons.TryGetValue(Q2Rating, out var reasons))
                {
                    foreach (var checkItem in reasons)
                    {
                        checkItems.Add(checkItem);
                    }
                }
                Q2Reasons = checkItems;
            }
        }
    }

    public bool ShowRatings
    {
        get => _showRatings;
        set => SetProperty(ref _showRatings, value);
    }

    public bool ShowQ1Reasons
    {
        get => _showQ1Reasons;
        set => SetProperty(ref _showQ1Reasons, value);
    }

    public bool ShowQ2Reasons
    {
        get => _showQ2Reasons;
        set => SetProperty(ref _showQ2Reasons, value);
    }

    public ObservableCollection<CheckListItem> Q1Reasons
    {
        get => _q1Reasons;
        set => SetProperty(ref _q1Reasons, value);
    }

    public ObservableCollection<CheckListItem> Q2Reasons
    {
        get => _q2Reasons;
        set => SetProperty(ref _q2Reasons, value);
    }

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public ICommand FinishClickedCommand => _finishClickedCommand ??= new RelayCommand(Finish);

    private void Finish()
    {
        try
        {
            // Both ratings are sent even if only one was given. Example: Q1=4 with "Slow" and
            // "Crashed" checked and Q2=0 sends ("Crashed,Slow", 4) and ("", 0); the order follows
            // Q1Reasons, which is name-sorted.
            if (Q1Rating > 0 || Q2Rating > 0)
            {
                // The registration code held in the app store is used as the appointment id.
                _apiPortalService.SubmitAppointmentSurvey(new AppointmentSurvey()
                {
                    AppointmentId = _appStore.RegistrationCode,
                    Ratings =
                    [
                        new AppointmentRating
                        {
                            Category = Contracts.Enums.SurveyCategory.Software, Rating = Q1Rating,
                            Reason = string.Join(',', Q1Reasons.Where(x => x.IsChecked).Select(x => x.Name))
                        },
                        new AppointmentRating
                        {
                            Category = Contracts.Enums.SurveyCategory.CustomerService, Rating = Q2Rating,
                            Reason = string.Join(',', Q2Reasons.Where(x => x.IsChecked).Select(x => x.Name))
                        }
                    ]
                });
            }
        }
        catch (Exception ex)
        {
            // A failure is only logged; control still reaches the reset and the thank-you
            // navigation.
            _eventWriter.Write("Error submitting feedback: " + ex.Message);
        }
        finally
        {
            // Resetting the ratings to 0 hides both reason lists. Clearing the lookup dictionaries
            // leaves the setters nothing to find until Initialize rebuilds them.
            Q1Rating = 0;
            Q2Rating = 0;
            Q1Reasons.Clear();
            Q2Reasons.Clear();
            Q1RatingReasons.Clear();
            Q2RatingReasons.Clear();
        }

        // Reached after both success and a caught failure.
        AppNavigationService.Navigate(nameof(ThankYouPageViewModel));
    }
}
