/*
 * Loads and shows the transaction details of one submission found by its TCN. InitializeAsync
 * shows the busy indicator, looks up the first enrollment matching the TCN and fetches that
 * enrollment's submissions. It keeps the submission whose TCN matches exactly and fills Collection
 * with labelled rows. When none is found it warns and leaves Collection empty, failures are shown
 * as errors, and the busy indicator is hidden on every path.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.Input;
using Flurl;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Channeling;
using CyvaTro.Presentation.Abstract.DataAccess.Channeling;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(ResultViewModel))]
    public class ResultViewModel : ViewModelBase
    {
        private readonly IBusyViewModel     _busyViewModel;
        private readonly IMessageBox        _messageBox;
        private readonly IEnrollmentDataAccess _enrollmentDataAccess;

        public ObservableCollection<Result> Collection { get; set; } =
            new ObservableCollection<Result>();

        [ImportingConstructor]
        public ResultViewModel(IMessageBox messageBox, IBusyViewModel busyViewModel, IEnrollmentDataAccess enrollmentDataAccess)
        {
            _enrollmentDataAccess = enrollmentDataAccess;
            _messageBox = messageBox;
            _busyViewModel = busyViewModel;
        }

        public string ReferenceId { get; set; }
        public string TOT { get; set; }

        /// <summary>
        /// CloseAction must be assigned before this command runs.
        /// </summary>
        public ICommand Close =>
            new RelayCommand(() =>
            {
                CloseAction.Invoke();
            });

        public Action CloseAction { get; set; }

        public async Task InitializeAsync(string tcn)
        {
            _busyViewModel.Text = "Downloading results";
            _busyViewModel.IsIndeterminate = true;
            _busyViewModel.Visible = true;

            try
            {
                // Cleared first so rows from an earlier TCN never remain, even when this lookup
                // fails.
                Collection.Clear();
                // At most one enrollment is requested (Count = 1): the first match for the TCN
                // search text.
                var enrollments = await _enrollmentDataAccess.GetEnrollments(new EnrollmentPagination { Index = 0, Count = 1, Search = tcn });
                var enrollment = enrollments?.Entities?.FirstOrDefault();
                // Submissions are fetched only when an enrollment was found.
                var submissions = enrollment is null ? null : await _enrollmentDataAccess.GetSubmissionsAsync(enrollment.EnrollmentId);
                // Only a submission whose TCN equals the requested one is used, whatever the
                // search matched.
                var submission = submissions?.FirstOrDefault(x => x.TCN == tcn);
                // Covers a missing enrollment, a missing submission list and no TCN match alike.
                if (submission is null)
                {
                    _messageBox.ShowWarning($"No submission was found for the TCN {tcn}", "Problem getting results");
                    return;
                }

                ReferenceId = enrollment.ReferenceId;
                // The heading is the submission's TOT followed by " Response".
                TOT = $"{submission.TOT} Response";
                Collection.Add(new Result { Key = "Type of Transaction", Value = submission.TOT });
                // Date only, as four-digit year, month and day without separators.
                Collection.Add(new Result { Key = "Date of Transaction", Value = submission.DateTime.ToString("yyyyMMdd") });
                Collection.Add(new Result { Key = "Transaction Control Number", Value = submission.TCN });
                Collection.Add(new Result { Key = "Transaction Control Reference", Value = submission.TCR });
                Collection.Add(new Result { Key = "Originating Agency", Value = submission.ORI });
                Collection.Add(new Result { Key = "Destination Agency", Value = submission.DAI });
                Collection.Add(new Result { Key = "Originating Agency Case Number", Value = submission.OCA });
            }
            catch (Exception e)
            {
                _busyViewModel.Visible = false;
                _messageBox.ShowError(e.Message, "Problem getting results");
            }
            finally
            {
                // Runs after the early return, after a failure and after success.
                _busyViewModel.Visible = false;
            }
        }

        /// <summary>
        /// One displayed row: a caption and its text value.
        /// </summary>
        public class Result
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
