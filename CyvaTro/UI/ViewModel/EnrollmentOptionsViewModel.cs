/*
 * Base for enrollment pages that drives how an open enrollment file is closed. Close disables the
 * page and shows the busy indicator. It then either submits the file, when the enrollment type
 * submits on close, or validates and saves it. Only when that step returns true does it delete the
 * file for types that don't save on close, close the page and file, clean up every property
 * setter, clear temporary files and announce the closure. CanSubmitFile and CanSaveFile return a
 * tri-state answer: null aborts, false closes without submitting or saving, true proceeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Database.Abstract;
using CyvaTro.Extensions;
using CyvaTro.Messages;
using CyvaTro.UI.Messages;
using CyvaTro.UI.Properties;
using CyvaTro.UI.Views.Dialogs;

namespace CyvaTro.UI.ViewModel
{
    public abstract class EnrollmentOptionsViewModel : ViewModelBase
    {
        private bool _isEnabled = true;

        protected EnrollmentOptionsViewModel() { }
        [Import]
        public IEftsFileInfo EftsFileInfo { get; set; }

        [Import]
        public IFileLocations FileLocations { get; set; }

        [Import]
        public IPageActivation PageActivation { get; set; }

        [Import]
        public IMessageBox MessageBox { get; set; }

        [Import]
        public ICurrentUser CurrentUser { get; set; }

        [Import]
        public IBusyViewModel BusyViewModel { get; set; }

        [Import]
        public IUpdateDatabaseService UpdateDatabaseService { get; set; }

        /// <summary>
        /// Every imported setter gets Cleanup after a successful close.
        /// </summary>
        [ImportMany(typeof(IPropertySetter))]
        public IEnumerable<IPropertySetter> PropertySetters { get; set; }

        [Import]
        public IPreEnrollDataStore PreEnrollDataStore { get; set; }

        /// <summary>
        /// Bound to enable the page; Close turns it off while running and restores it in finally.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Set by the enrollment type; it also switches the close button caption between Close and
        /// Submit.
        /// </summary>
        public bool IsSubmitOnClose => EftsFileInfo.EnrollmentMode.EnrollmentType.SubmitOnClose;

        public string CloseButtonContent
        {
            get
            {
                if (!IsSubmitOnClose)
                {
                    return Resources.Close;
                }
                return Resources.Submit;
            }
        }

        public bool IsReadWrite => !EftsFileInfo.IsReadOnly;

        /// <summary>
        /// Navigates back after the OnClosePage hook, without closing the enrollment or its file.
        /// </summary>
        public ICommand ClosePage =>
            new RelayCommand(() =>
            {
                OnClosePage();
                PageActivation.GoBack();
            });

        /// <summary>
        /// Empty by default; derived pages override it to run work before back navigation.
        /// </summary>
        protected virtual void OnClosePage()
        { }

        public ICommand Close =>
            new RelayCommand(async () =>
            {
                try
                {
                    // Sent before any work, so listeners learn a close has started even if it is
                    // later aborted.
                    Messenger.Send(new EnrollmentClosingMessage());
                    IsEnabled = false;
                    BusyViewModel.Visible = true;
                    bool closeResult;

                    if (IsSubmitOnClose)
                    {
                        closeResult = await SubmitOnCloseAsync();
                    }
                    else
                    {
                        closeResult = await EnrollmentCloseAsync();
                    }

                    // False means the user cancelled or submission failed; the enrollment stays
                    // open and finally re-enables the page.
                    if (!closeResult)
                    {
                        return;
                    }

                    // Types that don't keep files after closing remove the file here, after any
                    // save or submit.
                    if (!EftsFileInfo.EnrollmentMode.EnrollmentType.SaveOnClose && File.Exists(EftsFileInfo.EftsFile.FileName))
                    {
                        File.Delete(EftsFileInfo.EftsFile.FileName);
                    }

                    PageActivation.CloseEnrollment();
                    EftsFileInfo.Close();

                    foreach (var propertySetter in PropertySetters)
                    {
                        propertySetter.Cleanup();
                    }

                    FileLocations.ClearTemporaryDirectory();
                    Messenger.Send(new EnrollmentClosedMessage());
                }
                finally
                {
                    // Runs on every exit path, including an aborted close or an exception.
                    IsEnabled = true;
                    BusyViewModel.Visible = false;
                }
            });

        /// <summary>
        /// Null from CanSubmitFile aborts. False, for a read-only file or when the user chose to
        /// close despite errors, closes without submitting. True submits; any returned error texts
        /// are listed to the user and the close is aborted.
        /// </summary>
        private async Task<bool> SubmitOnCloseAsync()
        {
            bool? canSaveFile = CanSubmitFile();

            if (!canSaveFile.HasValue)
            {
                return false;
            }

            if (canSaveFile.HasValue && canSaveFile == false)
            {
                return true;
            }

            // SubmitAsync returns error texts; null or an empty array counts as success.
            string[] submitErrors = await EftsFileInfo.EnrollmentMode.EnrollmentType.SubmitAsync(EftsFileInfo.EftsFile);

            if (submitErrors != null && submitErrors.Length > 0)
            {
                StringBuilder errors = new StringBuilder();

                foreach (string error in submitErrors)
                {
                    errors.AppendLine($"• {error}");
                }

                MessageBox.ShowError(errors.ToString(), Resources.ErrorsOccurred);
                return false;
            }

            // The success hook runs only when no submit errors came back.
            await EftsFileInfo.EnrollmentMode.EnrollmentType.OnSubmitSuccess(EftsFileInfo.EftsFile);
            MessageBox.ShowSuccess(Resources.Transmitted, Resources.Success);
            return true;
        }

        /// <summary>
        /// Null from CanSaveFile aborts. False closes without saving and deletes a new file from
        /// disk unless the type saved it at start. True saves the file and then updates the
        /// database from it.
        /// </summary>
        private async Task<bool> EnrollmentCloseAsync()
        {
            bool? canSaveFile = CanSaveFile();

            if (!canSaveFile.HasValue)
            {
                return false;
            }

            if (canSaveFile.HasValue && canSaveFile == false)
            {
                if (EftsFileInfo.IsNewFile &&
                    File.Exists(EftsFileInfo.EftsFile.FileName) &&
                    !EftsFileInfo.EnrollmentMode.EnrollmentType.SaveOnStart)
                {
                    File.Delete(EftsFileInfo.EftsFile.FileName);
                }

                return true;
            }

            EftsFileInfo.Save();
            await UpdateDatabaseService.UpdateDatabaseAsync(EftsFileInfo);
            return true;
        }

        /// <summary>
        /// A read-only file gives false without validating. Otherwise the TCN is set when the mode
        /// asks for it, the file is cleaned, the agency is updated and the file is validated; no
        /// errors gives true. Errors are listed in a modal WarningsDialog, and its ShowDialog
        /// result is returned, or null when its view model reports Canceled.
        /// </summary>
        private bool? CanSaveFile()
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }

            if (EftsFileInfo.EnrollmentMode.DoGenerateTcnOnValidate)
            {
                EftsFileInfo.InitializeTcn();
            }

            EftsFileInfo.Clean();
            var file = EftsFileInfo.EftsFile;
            // Agency is updated before GetErrors, so validation sees the updated values.
            file.Fingerprints.UpdateAgency();
            string[] errors = file.Validation.GetErrors(file);

            if (!errors.Any())
            {
                return true;
            }

            StringBuilder result = new StringBuilder();

            foreach (string error in errors)
            {
                result.AppendLine($"• {error}");
            }

            // Owned by the main window so the modal dialog stays in front of the application.
            WarningsDialog dialog = new WarningsDialog
            {
                Message = result.ToString(),
                Owner = System.Windows.Application.Current.MainWindow
            };

            bool? response = dialog.ShowDialog();

            // Cancel overrides whatever ShowDialog returned, which makes the caller abort the
            // close.
            if (dialog.ViewModel.Canceled)
            {
                response = default(bool?);
            }

            return response;
        }

        /// <summary>
        /// Unlike CanSaveFile, this neither sets a TCN nor cleans the file. Errors are listed with
        /// a transmit warning and the user is asked whether to close anyway: no returns null and
        /// aborts, yes returns false so the enrollment closes without being submitted.
        /// </summary>
        private bool? CanSubmitFile()
        {
            if (EftsFileInfo.IsReadOnly)
            {
                return false;
            }

            var    file   = EftsFileInfo.EftsFile;
            file.Fingerprints.UpdateAgency();
            string[] errors = file.Validation.GetErrors(file);

            if (!errors.Any())
            {
                return true;
            }

            StringBuilder result = new StringBuilder();
            result.AppendLine(Resources.ErrorsOccurred);
            result.AppendLine();

            foreach (string error in errors)
            {
                result.AppendLine($"• {error}");
            }

            result.AppendLine();
            result.AppendLine(Resources.TransmitWarning);

            if (!MessageBox.AskQuestion(result.ToString(), Resources.CloseEnrollment))
            {
                return default(bool?);
            }

            return false;
        }
    }
}
