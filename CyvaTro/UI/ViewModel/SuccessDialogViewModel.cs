/*
 * Holds the title, heading, message and OK caption for a success dialog. AcceptCommand closes it
 * with true and CloseCommand with false through CloseDialog, which must be set before either
 * command runs.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.UI.Properties;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(SuccessDialogViewModel))]
    public class SuccessDialogViewModel : ViewModelBase
    {
        public string Title { get; set; }
        public string Heading { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Only an accept caption exists; this dialog has no cancel text.
        /// </summary>
        public string AcceptText { get; set; } = Resources.OK;

        public IDialogResult CloseDialog { get; set; }

        public ICommand CloseCommand =>
            new RelayCommand(() =>
            {
                CloseDialog.ButtonPressed(false);
            });

        public ICommand AcceptCommand =>
            new RelayCommand(() =>
            {
                CloseDialog.ButtonPressed(true);
            });
    }
}
