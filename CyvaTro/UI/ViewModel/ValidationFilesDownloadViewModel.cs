/*
 * Drives a wait dialog that syncs validation files for an enrollment type. On success it closes
 * the dialog with true. On failure it leaves the dialog open and switches the bound title and
 * label to the error text. Cancel closes it with false.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Stores;
using CyvaTro.UI.Extensions;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(ValidationFilesDownloadViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ValidationFilesDownloadViewModel : ViewModelBase
    {
        bool _isError = false;
        string _groupBoxTitle = "Downloading Validation Files";
        string _labelContent = "Please wait...";

        public ValidationFilesDownloadViewModel()
        {
        }

        /// <summary>
        /// MEF fills this through property import after the constructor runs, so it is only set
        /// once composition has finished.
        /// </summary>
        [Import]
        public IValidationFileService ValidationFileService { get; set; }

        public async Task InitializeAsync(string enrollmentType)
        {
            try
            {
                await ValidationFileService.SyncFilesAsync(enrollmentType);
                // CloseAction must be assigned before this runs. An exception from it is caught
                // below and shown as a download failure.
                CloseAction(true);
            }
            catch(Exception ex)
            {
                IsError = true;
                GroupBoxTitle = "Download Failed";
                // The exception message becomes the text shown to the user.
                LabelContent = ex.Message;
            }
        }

        public string GroupBoxTitle
        {
            get { return _groupBoxTitle; }
            set
            {
                _groupBoxTitle = value;
                OnPropertyChanged("GroupBoxTitle");
            }
        }

        public string LabelContent
        {
            get { return _labelContent; }
            set
            {
                _labelContent = value;
                OnPropertyChanged("LabelContent");
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                OnPropertyChanged("IsError");
            }
        }

        public Action<bool> CloseAction { get; set; }
        /// <summary>
        /// A new command is built on each read. Passing false lets the owner tell a cancel from a
        /// completed download.
        /// </summary>
        public ICommand Cancel => new RelayCommand(() => { CloseAction(false); });
    }
}
