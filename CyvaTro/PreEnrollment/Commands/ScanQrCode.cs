/*
 * An exported MEF command, enabled only while the user is online, that imports a pre-enrolled
 * applicant and starts an enrollment from it. Execute shows ImportPopup and sends a barcode
 * beginning with "sc" to the scheduling path. Any other barcode, or a last name with birth date,
 * goes to the admin path. The admin path fetches JSON through IPreEnrollmentDataImporter, picks
 * the matching EnrollmentType and fills its import fields. It then stores the JSON in
 * IPreEnrollDataStore and runs the imported Start Enrollment command on the UI dispatcher. The
 * scheduling path only hands the barcode, as an appointment id, to the SCHEDULING enrollment type
 * and starts it.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Enums;
using CyvaTro.Exceptions;
using CyvaTro.Extensions;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.PreEnrollment.ViewModels;
using CyvaTro.PreEnrollment.Views;
using CyvaTro.UI.Services;

namespace CyvaTro.PreEnrollment.Commands;

[Export("Scan QR Code", typeof(ICommand))]
class ScanQrCode : ICommand
{
    private readonly ICurrentUser _currentUser;
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IMessageBox _messageBox;
    private readonly IPreEnrollmentDataImporter _preEnrollmentDataImporter;
    /// <summary>
    /// All EnrollmentType exports. The admin path matches one by TOT, ORI and DAI; the scheduling
    /// path matches by the TOT value SCHEDULING.
    /// </summary>
    private readonly EnrollmentType[] _enrollmentTypes;
    private readonly IPreEnrollDataStore _preEnrollDataStore;
    
    [ImportingConstructor]
    public ScanQrCode(ICurrentUser currentUser, IMessageBox messageBox,IEftsFileInfo eftsFileInfo, IPreEnrollmentDataImporter preEnrollmentDataImporter, [ImportMany] EnrollmentType[] enrollmentTypes, IPreEnrollDataStore preEnrollDataStore)
    {
        _currentUser = currentUser;
        _messageBox = messageBox;
        _eftsFileInfo = eftsFileInfo;
        _preEnrollmentDataImporter = preEnrollmentDataImporter;
        _enrollmentTypes = enrollmentTypes;
        _preEnrollDataStore = preEnrollDataStore;
    }

    [Import("Start Enrollment")]
    public ICommand StartEnrollmentCommand { get; set; }

    /// <summary>
    /// Re-evaluated whenever WPF raises RequerySuggested, through the CanExecuteChanged hookup at
    /// the end of the class.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        return _currentUser.IsOnline;
    }

    /// <summary>
    /// TryLookupAdmin catches its own exceptions and shows them as warnings, so the async void
    /// method does not leave them to the dispatcher.
    /// </summary>
    public async void Execute(object parameter)
    {
        var popup = new ImportPopup();
        var result = popup.ShowDialog();
        
        // Only the popup's CloseAction, run by Save, sets DialogResult to true, so any other way
        // of closing the window ends here.
        if (result != true) return;

        if (!popup.ViewModel.IsCodeLookup && !popup.ViewModel.IsNameLookup)
            return;

        // Cleared before branching, so the clearing happens on both the scheduling path and the
        // admin path.
        _preEnrollDataStore.Clear();

        var importViewModel = popup.ViewModel;

        if (importViewModel.IsSchedulingLookup)
        {
            TryLookupScheduling(importViewModel.Barcode);
            return;
        }

        await TryLookupAdmin(importViewModel);
    }

    private async Task TryLookupAdmin(ImportViewModel importViewModel)
    {
        try
        {
            // A non-empty barcode wins over the name fields: a barcode "ABC1" with a last name
            // also filled still calls the key overload. Barcodes starting with "sc" were routed
            // away above, so that overload takes its admin branch here.
            var data = string.IsNullOrEmpty(importViewModel.Barcode) 
                ? await _preEnrollmentDataImporter.GetDataFromServer(importViewModel.LastName, importViewModel.DateOfBirth) 
                : await _preEnrollmentDataImporter.GetDataFromServer(importViewModel.Barcode);
            
            if (data is null)
            {
                _messageBox.ShowWarning("Data could not be retrieved from the server", "Could not retrieve pre-enrollment data");
                return;
            }

            // First throws when no type matches TOT, ORI and DAI. That exception, like a JSON
            // object without CRI, reaches the general catch and is shown as a warning.
            var enrollmentType = _enrollmentTypes.First(et => (et.DefaultTOTs.Contains((string) data["TOT"]) && et.ORI == (string) data["ORI"] && et.DAI == (string) data["DAI"]));
            enrollmentType.IsImport = true;
            enrollmentType.ImportCustomFields["CRI"] = data["CRI"].ToString();
            enrollmentType.ImportCustomFields["TOT"] = data["TOT"].ToString();
            // CaptureType is set only when the JSON carries IsCardScan: true gives CardScan and
            // false gives LiveScan.
            if (data["IsCardScan"] != null)
                enrollmentType.ImportCustomFields["CaptureType"] = (bool) data["IsCardScan"] ? CaptureType.CardScan.ToDisplayName() : CaptureType.LiveScan.ToDisplayName();
            // Stored, like the import fields above, before the start command runs, so all of it is
            // set by the time the command executes.
            _preEnrollDataStore.AdminPreEnrollData = data;
            
            // The command is run on the UI dispatcher and awaited, so Finalize runs only after
            // Execute has returned.
            await DispatcherHelper.UIDispatcher.InvokeAsync(() =>
            {
                StartEnrollmentCommand.Execute(enrollmentType);
            });
            enrollmentType.Finalize(_eftsFileInfo);
        }
        catch (DataAccessException ex)
        {
            // Slashes, backslashes and double quotes are stripped from both ends of the message,
            // not from inside it.
            _messageBox.ShowWarning(ex.Message.Trim('/', '\\', '"'), "Could not retrieve pre-enrollment data");
        }
        catch (Exception ex) { _messageBox.ShowWarning(ex.Message, "Could not retrieve pre-enrollment data"); }
    }

    private void TryLookupScheduling(string qrCode)
    {
        // FirstOrDefault yields null when no type has the TOT SCHEDULING, and null fails the
        // IImportableEnrollment check below, which shows the warning.
        var enrollmentType = _enrollmentTypes.FirstOrDefault(x => x.TOT == "SCHEDULING");

        if (enrollmentType is not IImportableEnrollment)
        {
            _messageBox.ShowWarning("Enrollment type could not be found",
                "Please check your installation for the proper enrollment type");
            return;
        }

        (enrollmentType as IImportableEnrollment).AppointmentId = qrCode;
        
        // This method is synchronous, so it uses the blocking Invoke instead of the awaited
        // InvokeAsync of the admin path.
        DispatcherHelper.UIDispatcher.Invoke(() =>
        {
            StartEnrollmentCommand.Execute(enrollmentType);
        });
    }
    public event EventHandler CanExecuteChanged
    {
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }
}
