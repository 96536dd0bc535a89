/*
 * Holds the text of a yes/no question dialog. CloseCommand reports false and AcceptCommand reports
 * true through CloseDialog, which must be set before either command runs.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.UI.Properties;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(QuestionDialogViewModel))]
    public class QuestionDialogViewModel : ViewModelBase
    {
        public string Title { get; set; }
        public string Heading { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Captions default to the localized No and Yes strings and can be overridden per question.
        /// </summary>
        public string CancelText { get; set; } = Resources.No;
        public string AcceptText { get; set; } = Resources.Yes;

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
