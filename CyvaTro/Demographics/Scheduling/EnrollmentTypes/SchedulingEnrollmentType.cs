/*
 * Runs a scheduling enrollment from an appointment lookup through to submission.
 * SelectEnrollmentModeAsync asks for an appointment number and birth month-day, then fetches the
 * pre-enrollment and keeps it both in PreEnrollment and in the shared data store. From that record
 * it sets the capture profiles, the capture devices and the Photograph, Signature, HasCRI and
 * HasIdDoc flags, which decide the navigation items. Initialize must run after a successful
 * selection, because it writes PreEnrollment into the EFTS file. Submission is delegated, and the
 * post-submit dialogs read their flags from the data store.
 */
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Demographics.Scheduling.Abstract;
using CyvaTro.Demographics.Scheduling.Validation.TransactionTypes;
using CyvaTro.Demographics.Scheduling.Views.Import;
using CyvaTro.Models;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Services.TCN;
using CyvaTro.Signature.NavigationItems;
using CyvaTro.UI.NavigationItems;
using CyvaTro.UI.Views.Printing;
using CyvaTro.UI.Views.Survey;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;

namespace CyvaTro.Demographics.Scheduling.EnrollmentTypes;

public class SchedulingEnrollmentType : EnrollmentType, IImportableEnrollment
{
    private readonly IWebsiteInfoDataAccess _websiteInfo;
    private readonly IImportPreEnrollmentService _preEnrollmentService;
    private readonly IImportDemographics _importDemographics;
    private readonly IImportRequirements _importRequirements;
    private readonly IMessageBox _messageBox;
    private readonly ISchedulingSubmitService _schedulingSubmitService;
    /// <summary>
    /// Holds the same pre-enrollment object as PreEnrollment. OnSubmitSuccess reads it from here,
    /// not from the property.
    /// </summary>
    private readonly IPreEnrollDataStore _preEnrollDataStore;

    [ImportingConstructor]
    public SchedulingEnrollmentType(
        UrlSettings schedulingSettings,
        IImportPreEnrollmentService preEnrollmentService,
        IImportDemographics importDemographics,
        IImportRequirements importRequirements,
        IMessageBox messageBox,
        IWebsiteInfoDataAccess websiteInfo,
        ISchedulingSubmitService schedulingSubmitService,
        IPreEnrollDataStore preEnrollDataStore
    )
    {
        _preEnrollmentService = preEnrollmentService;
        _importDemographics = importDemographics;
        _importRequirements = importRequirements;
        _messageBox = messageBox;
        _websiteInfo = websiteInfo;
        _schedulingSubmitService = schedulingSubmitService;
        _preEnrollDataStore = preEnrollDataStore;
    }

    public override CyvaTro.Efts.Serialization.Validation TotValidation
    {
        get
        {
            // The validation object is created on first read. Close sets it to null, so the next
            // read builds a new NFUF.
            base.Validation ??= new NFUF();
            return base.Validation;
        }
    }
    public override string Text => "Scheduling";
    public override string ValidationFileName => @"Scheduling\Scheduling.json";
    public override string FirstPage => "Contact";
    public override string TOT => "SCHEDULING";
    public override string ORI => "CYVATRO";
    public override string DAI => "CYVATRO";
    public override bool CanSelectEnrollmentMode => true;
    public override bool SaveOnClose => false;
    public override bool SubmitOnClose => true;

    /// <summary>
    /// Set by SelectEnrollmentModeAsync from the imported record. These flags add the Photograph
    /// and Signature pages to NavigationItems.
    /// </summary>
    public bool Photograph { get; set; }
    public bool Signature { get; set; }
    /// <summary>
    /// Pre-fills the import popup, and is cleared after a successful import so the next popup
    /// starts empty.
    /// </summary>
    public string AppointmentId { get; set; }
    /// <summary>
    /// Assigned by SelectEnrollmentModeAsync and read by Initialize, so Initialize fails to find
    /// data if no import has succeeded.
    /// </summary>
    public SchedulingPreEnrollment PreEnrollment { get; set; }

    // fields
    public bool HasCRI { get; set; }
    /// <summary>
    /// True only when the imported IdNumber is not blank; it adds the ID Document page and the
    /// IDDOC writes in Initialize.
    /// </summary>
    public bool HasIdDoc { get; set; }

    public override NavigationItem[] NavigationItems
    {
        get
        {
            // The list is rebuilt on each read, so flag changes show at once. Contact, annotations
            // and fingerprints always come first, and the optional pages follow in a fixed order.
            // For example, with HasIdDoc and Signature set, five items result: Contact,
            // annotations, fingerprints, ID Document, signature.
            var items = new List<NavigationItem>
            {
                new DemographicNavigation(FirstPage),
                new AnnotationsNavigation(),
                new FingerprintNavigation()
            };
            if (this.HasCRI) items.Add(new DemographicNavigation("CRI", "CRI"));
            if (this.HasIdDoc) items.Add(new DemographicNavigation("Scheduling_IdentificationDocument", "ID Document"));
            if (this.Photograph) items.Add(new PhotographNavigation());
            if (this.Signature) items.Add(new SignatureNavigation());
            return items.ToArray();
        }
    }

    public override async Task<EnrollmentMode> SelectEnrollmentModeAsync()
    {
        try {
            // An empty or null API enrollment setting stops the flow before any dialog opens. Each
            // failure path returns null rather than a mode.
            if (string.IsNullOrEmpty(_websiteInfo.ApimEnrollment))
            {
                _messageBox.ShowWarning("Please configure your Scheduling server settings before starting", "Settings not configured");
                return null;
            }

            var importDialog = new ImportPopup();
            importDialog.ViewModel.AppointmentId = AppointmentId;
            var dialogWasAccepted = importDialog.ShowDialog();
            if (dialogWasAccepted != true)
                return null;

            // EnrollmentModes builds a new array on every read, so this instance must be the one
            // that is filled in and returned.
            var enrollmentMode = EnrollmentModes.First();
            // The same object goes into the data store and the property in one assignment.
            _preEnrollDataStore.PreEnrollData = PreEnrollment = await _preEnrollmentService.GetAsync(importDialog.ViewModel.AppointmentId, importDialog.ViewModel.MonthDay);
            if (PreEnrollment == null)
            {
                _messageBox.ShowWarning("The appointment number or date of birth was incorrect", "Could Not Import Data");
                return null;
            }

            AppointmentId = string.Empty;
            // Both helpers throw on bad data, for example on Ink capture. The catch shows that
            // message and returns null, leaving the flags below unchanged.
            enrollmentMode.CaptureProfiles = GetCaptureProfiles(PreEnrollment);
            enrollmentMode.CaptureDevices = GetCaptureDevices(PreEnrollment);
            Photograph = PreEnrollment.Photograph?.Capture == true;
            Signature = (PreEnrollment.Signature?.CaptureApplicant == true || PreEnrollment.Signature?.CaptureTechnician == true);
            // Any one non-blank value is enough. For example, SON empty and SOI set gives true.
            HasCRI = !string.IsNullOrWhiteSpace(PreEnrollment.SON) || !string.IsNullOrWhiteSpace(PreEnrollment.SOI) || !string.IsNullOrWhiteSpace(PreEnrollment.IPAC);
            HasIdDoc = !string.IsNullOrWhiteSpace(PreEnrollment.IdNumber);

            return enrollmentMode;
        }
        catch (Exception ex)
        {
            _messageBox.ShowWarning(ex.Message, "Could Not Import Data");
            return null;
        }
    }

    public override Task Initialize(EftsFile eftsFile)
    {
        // Apply request
        _importDemographics.Import(PreEnrollment, eftsFile);
        // The importers run first, and the CRI and IDDOC writes below come after them.
        _importRequirements.Import(PreEnrollment, eftsFile);

        // fields
        if (this.HasCRI)
        {
            // Writes SON, SOI and IPAC into CRI at index 0, 1 and 2, then turns off the Enabled
            // flag of the first CRI validation column.
            eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.CRI>(PreEnrollment.SON, 0, 0);
            eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.CRI>(PreEnrollment.SOI, 1, 0);
            eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.CRI>(PreEnrollment.IPAC, 2, 0);
            eftsFile.Validation.GetFirstColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.CRI>().Enabled = false;
        }

        // Every ID document part is written at index 0, blanks included, because only IdNumber
        // gates this block. Afterwards the IDDOC field's validation is cast to FieldValidation and
        // disabled.
        if (this.HasIdDoc)
        {
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.TYP>(PreEnrollment.IdDocumentType, 0);
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.ISS>(PreEnrollment.IdIssueDate, 0);
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.EXP>(PreEnrollment.IdExpirationDate, 0);
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.CNT>(PreEnrollment.IdDocumentCountry, 0);
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.STA>(PreEnrollment.IdDocumentState, 0);
            eftsFile.SetColumn<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC.NUM>(PreEnrollment.IdNumber, 0);

            ((CyvaTro.Efts.Serialization.FieldValidation)eftsFile.Validation.GetField<CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling.IDDOC>()).Enabled = false;
        }

        return Task.CompletedTask;
    }

    public override async Task<string[]> SubmitAsync(EftsFile eftsFile)
    {
        // Returns the submit service's string array as is.
        return await _schedulingSubmitService.SubmitAsync(eftsFile);
    }

    public override async Task OnSubmitSuccess(EftsFile eftsFile)
    {
        // Dialogs open modally in order: card copies first, then the survey. Both flags come from
        // the data store's record.
        if (_preEnrollDataStore.PreEnrollData.IsCardPrinting)
            new CardCopiesDialog().ShowDialog();

        if (_preEnrollDataStore.PreEnrollData.IsRatingsVisible)
            new SurveyDialog().ShowDialog();

        await Task.CompletedTask;
    }

    protected CaptureProfile[] GetCaptureProfiles(SchedulingPreEnrollment preEnrollment)
    {
        // A null or empty list throws, and SelectEnrollmentModeAsync turns that into a warning.
        if (preEnrollment.FingerCaptureTypes == null || !preEnrollment.FingerCaptureTypes.Any())
            throw new NotImplementedException("The AppointmentTypeFingerprints table wasn't filled out properly");

        // One profile per entry, in order. For example, Type4, Type14 Rolled and Type14 Flat map
        // to Type04, Type14 and Type14Slaps.
        return preEnrollment.FingerCaptureTypes.Select(GetCaptureProfile).ToArray();
    }

    private CaptureProfile GetCaptureProfile(AppointmentTypeFingerprints appointmentTypeFingerprints)
    {
        // RecordType is a short, so the enum values are cast for comparison. Any record type other
        // than 4 or 14 throws.
        switch (appointmentTypeFingerprints.RecordType)
        {
            case (short)RecordType.FingerprintsType4:
                return CaptureProfile.Type04;
            case (short)RecordType.FingerprintsType14:
                switch (appointmentTypeFingerprints.FingerprintType)
                {
                    case CyvaTro.Contracts.Enums.FingerprintType.Rolled:
                        return CaptureProfile.Type14;
                    case CyvaTro.Contracts.Enums.FingerprintType.Flat:
                    // Any Type14 fingerprint type that is not Rolled maps to slaps.
                    default:
                        return CaptureProfile.Type14Slaps;
                }
            default:
                throw new NotImplementedException("Variation of Fingerprint object is not implemented");
        }
    }

    protected CaptureDevice[] GetCaptureDevices(SchedulingPreEnrollment preEnrollment)
    {
        // The string match is exact and case-sensitive. A null or unknown value reaches default
        // and throws.
        switch (preEnrollment.FingerprintCapture)
        {
            case "LiveScan":
                // LiveScan yields a one-element array holding the enum's default value.
                return new CaptureDevice[] { default(CaptureDevice) };
            case "CardScan":
                return new CaptureDevice[] { CaptureDevice.ImageScan, CaptureDevice.CardScan };
            case "Ink":
                // This message is shown to the user as the import warning.
                throw new ApplicationException("Enrollment is not required, the applicant chose Ink as their capture type");
            default:
                throw new NotImplementedException("Variation of Fingerprint Capture is not implemented");

        }
    }


    public override void Close(IEftsFileInfo eftsFileInfo)
    {
        // Clearing Validation after the base close makes TotValidation build a fresh object next
        // time.
        base.Close(eftsFileInfo);

        // remove pocos
        this.Validation = null;
    }

    /// <summary>
    /// A new StandardEnrollmentMode is made on every read, so a later read returns a mode with no
    /// devices or profiles set.
    /// </summary>
    public override IEnumerable<EnrollmentMode> EnrollmentModes =>
            new EnrollmentMode[]
            {
                    new StandardEnrollmentMode(this)
            };

    protected class StandardEnrollmentMode : EnrollmentMode
    {
        public StandardEnrollmentMode(EnrollmentType enrollmentType) : base(enrollmentType)
        {
        }

        /// <summary>
        /// A new generator is made on each access, using the current administration location.
        /// </summary>
        public override ITcnGenerator TcnGenerator => new TcnGenerator(EnrollmentType.AdministrationSettings.Location);
        /// <summary>
        /// Plain storage that SelectEnrollmentModeAsync fills from the imported record.
        /// </summary>
        public override CaptureDevice[] CaptureDevices { get; set; }
        public override CaptureProfile[] CaptureProfiles { get; set; }
    }
}
