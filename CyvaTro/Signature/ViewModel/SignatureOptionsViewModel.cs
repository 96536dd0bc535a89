/*
 * Extends the enrollment options view model with the "Signature Import Applicant" command, which
 * MEF injects through the Import attribute. NonShared creates a new instance per import.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Messages;
using CyvaTro.UI.ViewModel;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Signature.ViewModel
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SignatureOptionsViewModel))]
    public class SignatureOptionsViewModel : EnrollmentOptionsViewModel
    {
        [Import("Signature Import Applicant")]
        public ICommand SignatureImportApplicant { get; set; }
    }
}
