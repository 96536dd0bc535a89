/*
 * View model for the import popup, holding either a barcode or a last name with a birth date. Its
 * computed flags tell ScanQrCode which lookup to run, and Save closes the dialog through the
 * CloseAction that the popup supplies.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.PreEnrollment.ViewModels
{
    [Export(typeof(ImportViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ImportViewModel : ObservableObject
    {
        private string _barcode;
        public string Title => "Import Pre-Enrolled Applicant";
        public string Barcode
        {
            get => _barcode;
            set => SetProperty(ref _barcode, value);
        }

        public bool IsCodeLookup => !string.IsNullOrEmpty(Barcode);

        /// <summary>
        /// A case-insensitive prefix test: "SC77" and "sc77" are scheduling codes and "77sc" is
        /// not.
        /// </summary>
        public bool IsSchedulingLookup => IsCodeLookup && Barcode.ToLower().StartsWith("sc");

        private string _lastName;
        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }

        private string _dateOfBirth;
        public string DateOfBirth
        {
            get => _dateOfBirth;
            set => SetProperty(ref _dateOfBirth, value);
        }

        public bool IsNameLookup => !string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(DateOfBirth);

        public bool CanSave => true;
        /// <summary>
        /// A new RelayCommand is built on each read. CloseAction must be set before Save runs, as
        /// the popup's constructor does.
        /// </summary>
        public ICommand Save => new RelayCommand(() => CloseAction.Invoke());

        public Action CloseAction { get; set; }
    }
}
