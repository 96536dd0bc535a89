/*
 * Lets the user pick why an applicant is a duplicate. Each of the three commands records a
 * DuplicateReason and then closes the dialog through Dialog with a true result, so the caller
 * reads DuplicateReason after the dialog returns.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Enums;

namespace CyvaTro.UI.ViewModel
{
    /// <summary>
    /// Shared creation policy gives every importer the same instance, so DuplicateReason keeps its
    /// last value between dialogs.
    /// </summary>
    [Export(typeof(DuplicateViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DuplicateViewModel : ViewModelBase
    {
        public string Title => "Duplicate Applicant";
        /// <summary>
        /// Must be set before any command runs, since every command calls ButtonPressed on it.
        /// </summary>
        public IDialogResult Dialog { get; set; }
        public DuplicateReason DuplicateReason { get; set; }

        public ICommand QualityError =>
            new RelayCommand(() =>
            {
                DuplicateReason = DuplicateReason.QualityError;
                Dialog.ButtonPressed(true);
            });

        public ICommand BounceBack =>
            new RelayCommand(() =>
            {
                DuplicateReason = DuplicateReason.BounceBack;
                Dialog.ButtonPressed(true);
            });

        public ICommand InvalidData =>
            new RelayCommand(() =>
            {
                DuplicateReason = DuplicateReason.InvalidData;
                Dialog.ButtonPressed(true);
            });
    }
}
