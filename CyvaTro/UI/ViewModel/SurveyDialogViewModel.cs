/*
 * Backs a two-question appointment survey dialog: one rating for software and one for customer
 * service. Each question shows a checklist of reasons tied to the chosen rating. Initialize loads
 * the reasons into the injected SurveyStore, subscribes to the inactivity message, starts the
 * monitor and builds a rating-to-reasons lookup for each question. Setting a rating swaps in that
 * rating's reason list. Finish runs from the Finish command or on inactivity: it posts the survey
 * when either rating is set, unsubscribes, stops the monitor and calls CloseAction, which the
 * owner must assign.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Messages;
using CyvaTro.Stores;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Model.Controls;
using CyvaTro.UI.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(SurveyDialogViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SurveyDialogViewModel : ObservableObject
    {
        private readonly IAppointmentSurveyService _appointmentSurveyService;
        private readonly IPreEnrollDataStore _preEnrollDataStore;
        private readonly IEventWriter _eventWriter;
        private readonly IInactivityMonitorService _inactivityMonitorService;
        private readonly SurveyStore _surveyStore;

        private int _q1Rating;
        private int _q2Rating;
        private bool _showQ1Reasons;
        private bool _showQ2Reasons;
        private ICommand _activityCommand;
        private ICommand _finishClickedCommand;
        /// <summary>
        /// Both lists start empty, so Finish can join them even if a rating was never picked.
        /// </summary>
        private ObservableCollection<CheckListItem> _q1Reasons = new ObservableCollection<CheckListItem>();
        private ObservableCollection<CheckListItem> _q2Reasons = new ObservableCollection<CheckListItem>();

        [ImportingConstructor]
        public SurveyDialogViewModel(IPreEnrollDataStore preEnrollDataStore, IEventWriter eventWriter, IAppointmentSurveyService appointmentSurveyService, IInactivityMonitorService inactivityMonitorService, SurveyStore surveyStore)
        {
            _preEnrollDataStore = preEnrollDataStore;
            _eventWriter = eventWriter;
            _appointmentSurveyService = appointmentSurveyService;
            _inactivityMonitorService = inactivityMonitorService;
            _surveyStore = surveyStore;
        }

        public async Task Initialize()
        {
            // A load failure is only logged, and setup continues.
            try
            {
                await _surveyStore.LoadAsync();
            }
            catch (Exception ex)
            {
                _eventWriter.Write("Error loading survey reasons: " + ex.Message);
            }

            // Register throws if this recipient already has a handler for the message type, so any
            // earlier registration is cleared first.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            WeakReferenceMessenger.Default.Register<InactivityDetectedMessage>(this, (r, m) => HandleInactivity());
            _inactivityMonitorService.Start();

            // Setting the ratings to zero hides both reason lists. This is done before the lookups
            // are rebuilt, which works because a zero rating never reads them.
            Q1Rating = 0;
            Q2Rating = 0;

            // If the store has no reason list, BuildRatingReasons returns null and an empty
            // dictionary is used, so no reasons are shown.
            Q1RatingReasons = BuildRatingReasons(SurveyCategory.Software) ?? new Dictionary<int, CheckListItem[]>();
            Q2RatingReasons = BuildRatingReasons(SurveyCategory.CustomerService) ?? new Dictionary<int, CheckListItem[]>();
        }

        /// <summary>
        /// Groups one category's reasons by rating and maps each rating to its reason texts as
        /// CheckListItems sorted by name. For example, (2, "Slow") and (2, "Crash") give {2:
        /// [Crash, Slow]}. Returns null when SurveyReasons is null.
        /// </summary>
        private Dictionary<int, CheckListItem[]> BuildRatingReasons(SurveyCategory category)
        {
            return _surveyStore.SurveyReasons?
                .Where(x => x.Category == category)
                .GroupBy(x => x.Rating)
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(x => new CheckListItem { Name = x.Reason })
                          .OrderBy(x => x.Name)
                          .ToArray());
        }

        public Dictionary<int, CheckListItem[]> Q1RatingReasons { get; set; }

        public Dictionary<int, CheckListItem[]> Q2RatingReasons { get; set; }

        public int Q1Rating
        {
            get { return _q1Rating; }
            set
            {
                SetProperty(ref _q1Rating, value);
                // Any positive rating shows the list. A rating of zero only hides it: the previous
                // collection stays in Q1Reasons, and Finish still reads its checked items.
                ShowQ1Reasons = Q1Rating > 0;
                if (Q1Rating != 0 && ShowQ1Reasons)
                {
                    // The new collection holds the same CheckListItem instances stored in
                    // Q1RatingReasons. Checked state therefore survives switching to another
                    // rating and back. A rating with no entry gets an empty list.
                    var reasons = new ObservableCollection<CheckListItem>();
                    if (Q1RatingReasons != null && Q1RatingReasons.TryGetValue(Q1Rating, out var items))
                    {
                        foreach (var item in items)
                            reasons.Add(item);
                    }
                    Q1Reasons = reasons;
                }
            }
        }

        public int Q2Rating
        {
            get { return _q2Rating; }
            set
            {
                // Follows the same steps as Q1Rating, for the customer-service question and its
                // lookup.
                SetProperty(ref _q2Rating, value);
                ShowQ2Reasons = Q2Rating > 0;
                if (Q2Rating != 0 && ShowQ2Reasons)
                {
                    var reasons = new ObservableCollection<CheckListItem>();
                    if (Q2RatingReasons != null && Q2RatingReasons.TryGetValue(Q2Rating, out var items))
                    {
                        foreach (var item in items)
                            reasons.Add(item);
                    }
                    Q2Reasons = reasons;
                }
            }
        }

        public bool ShowQ1Reasons
        {
            get { return _showQ1Reasons; }
            set { SetProperty(ref _showQ1Reasons, value); }
        }

        public bool ShowQ2Reasons
        {
            get { return _showQ2Reasons; }
            set { SetProperty(ref _showQ2Reasons, value); }
        }

        public ObservableCollection<CheckListItem> Q1Reasons
        {
            get { return _q1Reasons; }
            set { SetProperty(ref _q1Reasons, value); }
        }

        public ObservableCollection<CheckListItem> Q2Reasons
        {
            get { return _q2Reasons; }
            set { SetProperty(ref _q2Reasons, value); }
        }

        /// <summary>
        /// Created once on first read. Running it calls the inactivity monitor's Reset.
        /// </summary>
        public ICommand ActivityCommand => _activityCommand ?? (_activityCommand = new RelayCommand(_inactivityMonitorService.Reset));

        public ICommand FinishClickedCommand => _finishClickedCommand ?? (_finishClickedCommand = new RelayCommand(Finish));

        /// <summary>
        /// Runs Finish on the UI dispatcher because Finish updates bound state and calls
        /// CloseAction. Finish is async void, so Invoke returns once Finish reaches its first
        /// await.
        /// </summary>
        private void HandleInactivity()
        {
            DispatcherHelper.UIDispatcher.Invoke(new Action(Finish));
        }

        private async void Finish()
        {
            try
            {
                // Nothing is posted when both ratings are zero. Otherwise both categories are
                // sent: an unrated question goes with rating 0 and an empty reason.
                if (Q1Rating != 0 || Q2Rating != 0)
                {
                    var survey = new AppointmentSurvey
                    {
                        AppointmentId = _preEnrollDataStore.PreEnrollData.AppointmentId,
                        Ratings = new[]
                        {
                            new AppointmentRating
                            {
                                // Checked reason names are joined with commas, for example
                                // "Crash,Slow".
                                Category = SurveyCategory.Software,
                                Rating = Q1Rating,
                                Reason = string.Join(',', Q1Reasons.Where(x => x.IsChecked).Select(x => x.Name))
                            },
                            new AppointmentRating
                            {
                                Category = SurveyCategory.CustomerService,
                                Rating = Q2Rating,
                                Reason = string.Join(',', Q2Reasons.Where(x => x.IsChecked).Select(x => x.Name))
                            }
                        }
                    };
                    await _appointmentSurveyService.SubmitAppointmentSurvey(survey);
                }
            }
            catch (Exception ex)
            {
                _eventWriter.Write("Error submitting feedback: " + ex.Message);
            }

            // These steps run whether or not the submission succeeded, so a failed post still
            // closes the dialog and ends inactivity handling.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            _inactivityMonitorService?.Stop();
            CloseAction();
        }

        /// <summary>
        /// Finish calls this without a null check.
        /// </summary>
        public Action CloseAction { get; set; }
    }
}
