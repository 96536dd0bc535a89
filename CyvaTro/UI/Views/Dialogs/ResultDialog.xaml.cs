/*
 * The constructor asks the MEF container to fill the view-model import, which sets the DataContext
 * and calls OnImportsSatisfied. That hands Close to the view model and loads it for the TCN.
 */
using System.ComponentModel.Composition;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ResultDialog.xaml
    /// </summary>
    public partial class ResultDialog : IPartImportsSatisfiedNotification
    {
        string _tcn;
        [Import] internal ResultViewModel ViewModel { get => DataContext as ResultViewModel; set => DataContext = value; }

        public ResultDialog(string tcn)
        {
            // This is set before imports are satisfied, because OnImportsSatisfied reads it.
            _tcn = tcn;
            InitializeComponent();
            var container = MEF.Container;
            if (container is not null)
                container.SatisfyImportsOnce(this);
        }

        public async void OnImportsSatisfied()
        {
            ViewModel.CloseAction = Close;
            await ViewModel.InitializeAsync(_tcn);
        }
    }
}
