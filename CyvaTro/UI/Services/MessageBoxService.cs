/*
 * Shows modal dialogs, creating and showing each window on the UI dispatcher so that a caller on
 * any thread blocks until it closes. AskQuestion is true only when the dialog returns true, so
 * closing it any other way counts as no.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using CyvaTro.Abstract;
using CyvaTro.UI.Views.Dialogs;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Shows the success, warning, error and question dialogs on the UI thread.
    /// </summary>
    [Export(typeof(IMessageBox))]
    public class MessageBoxService : IMessageBox
    {
        public void ShowSuccess(string text, string heading) => Show(() => new SuccessDialog(heading, text));

        public void ShowWarning(string text, string heading) => Show(() => new WarningDialog(heading, text));

        public void ShowError(string text, string heading) => Show(() => new ErrorDialog(heading, text));

        public bool AskQuestion(string text, string heading) => Show(() => new QuestionDialog(heading, text)) == true;

        private static bool? Show(Func<Window> create)
        {
            // With neither dispatcher available, the window is built and shown on the calling
            // thread.
            var dispatcher = DispatcherHelper.UIDispatcher ?? Application.Current?.Dispatcher;
            return dispatcher is null || dispatcher.CheckAccess()
                ? create().ShowDialog()
                : dispatcher.Invoke(() => create().ShowDialog());
        }
    }
}
