/*
 * Dialog that gets its view model from the MEF container and starts it for an enrollment type. The
 * constructor builds the UI and satisfies imports. OnImportsSatisfied then wires CloseAction and
 * awaits InitializeAsync. Without a container, nothing is imported or initialized.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ValidationFilesDownloadDialog.xaml
    /// </summary>
    public partial class ValidationFilesDownloadDialog : IPartImportsSatisfiedNotification
    {
        string _enrollmentType;
        [Import] internal ValidationFilesDownloadViewModel ViewModel { get => DataContext as ValidationFilesDownloadViewModel; set => DataContext = value; }

        public ValidationFilesDownloadDialog(string enrollmentType)
        {
            // Stored before SatisfyImportsOnce, because OnImportsSatisfied runs inside that call
            // and reads this field.
            _enrollmentType = enrollmentType;
            InitializeComponent();
            var container = MEF.Container;
            if (container is not null)
                container.SatisfyImportsOnce(this);
        }

        public async void OnImportsSatisfied()
        {
            ViewModel.CloseAction = (dialogResult) =>
            {
                DialogResult = dialogResult;
                Close();
            };
            await ViewModel.InitializeAsync(_enrollmentType);
        }
    }
}
