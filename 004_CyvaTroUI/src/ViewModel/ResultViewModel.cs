using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.Input;
using Flurl;
using CyvaTro.Abstract;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(ResultViewModel))]
    public class ResultViewModel : ViewModelBase
    {
        private readonly IBusyViewModel     _busyViewModel;
        private readonly IMessageBox        _messageBox;

        public ObservableCollection<Result> Collection { get; set; } =
            new ObservableCollection<Result>();

        [ImportingConstructor]
        public ResultViewModel(IMessageBox messageBox, IBusyViewModel busyViewModel)
        {
            _messageBox = messageBox;
            _busyViewModel = busyViewModel;
        }

        public string ReferenceId { get; set; }
        public string TOT { get; set; }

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
                Collection.Clear();
                TOT = "ACKT Response";
                Collection.Add(new Result { Key = "Type of Transaction", Value = "ACKT" });
                Collection.Add(new Result { Key = "Date of Transaction", Value = "20210510" });
                Collection.Add(new Result { Key = "Priority", Value = "4" });
                Collection.Add(new Result { Key = "Transaction Control Number", Value = "001317939239" });
                Collection.Add(new Result { Key = "Document Control Number", Value = "12113000680400018004" });
            }
            catch (Exception e)
            {
                _busyViewModel.Visible = false;
                _messageBox.ShowError(e.Message, "Problem getting results");
            }
            finally
            {
                _busyViewModel.Visible = false;
            }
            await Task.CompletedTask;
        }

        public class Result
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
