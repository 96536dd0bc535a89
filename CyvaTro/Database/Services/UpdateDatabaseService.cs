/*
 * Creates or refreshes an enrollment row from the contents of an EFTS file. The file-info overload
 * skips server files and settles the capture profile. The EftsFile overload finds the existing
 * enrollment through the find factory or starts a new one. Update then copies the transaction
 * fields, name, IDs and program-specific endorsement data onto it before saving.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using CyvaTro.Abstract;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;

namespace CyvaTro.Database.Services;

[Export(typeof(IUpdateDatabaseService))]
[SuppressMessage("Style", "IDE0044:Add readonly modifier")]
internal class UpdateDatabaseService : IUpdateDatabaseService
{
  private IEnrollmentFindFactory enrollmentFindFactory;
  private ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;

  [ImportingConstructor]
  public UpdateDatabaseService(IEnrollmentFindFactory _enrollmentFindFactory, ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory)
  {
    enrollmentFindFactory = _enrollmentFindFactory;
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
  }

  public async Task UpdateDatabaseAsync(IEftsFileInfo eftsFileInfo)
  {
    if (eftsFileInfo.IsServerFile)
    {
      return;
    }

    // Capture profile precedence: the fingerprint record's own value unless it is the enum
    // default, then the file info's chosen profile, then its default profile.
    CaptureProfile captureProfile = eftsFileInfo.EftsFile.Fingerprints.CaptureProfile != default ?
      captureProfile = eftsFileInfo.EftsFile.Fingerprints.CaptureProfile :
      eftsFileInfo.CaptureProfile ?? eftsFileInfo.CaptureProfileDefault;

    await UpdateDatabaseAsync(eftsFileInfo.EftsFile, captureProfile);
  }

  public async Task UpdateDatabaseAsync(EftsFile eftsFile, CaptureProfile? captureProfile = default)
  {
    ArgumentNullException.ThrowIfNull(eftsFile);

    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    EnrollmentDatabase enrollmentDatabase = enrollmentDatabaseLifetime.Value;

    Enrollment? enrollment = null;

    enrollment = await enrollmentFindFactory.GetEnrollmentAsync(eftsFile);

    enrollment ??= new();

    enrollment.CaptureProfile = captureProfile ?? eftsFile.Fingerprints.CaptureProfile;

    Update(enrollment, eftsFile);

    // Update attaches the enrollment to this instance whether it was found or newly created, so
    // SaveChangesAsync writes it.
    enrollmentDatabase.Update(enrollment);

    await enrollmentDatabase.SaveChangesAsync();
  }

  public void Update(Enrollment enrollment, EftsFile eftsFile)
  {
    var validation = eftsFile.Validation;

    enrollment.TOT = eftsFile.GetField<TOT>();
    enrollment.DAI = eftsFile.GetField<DAI>();
    enrollment.ORI = eftsFile.GetField<ORI>();
    enrollment.TCN = eftsFile.GetField<TCN>();
    // When DAT yields no date, today's date is stored.
    enrollment.DateTime = eftsFile.GetDateField<DAT>() ?? DateTime.Today;

    // The type is set only when blank, so a type already stored, such as COP Ink, survives later
    // updates.
    if (string.IsNullOrWhiteSpace(enrollment.EnrollmentType))
      enrollment.EnrollmentType = eftsFile.Validation.Description;

    Name? name = validation.GetName();
    enrollment.FirstName = name?.First;
    enrollment.LastName = name?.Last;
    enrollment.EmployeeId = validation.GetEmployeeId();

    enrollment.ApplicantId = eftsFile["ApplicantId", 0, 0];

    // An absent Collector field leaves the existing flag unchanged, and any value other than Y
    // clears it.
    if (!string.IsNullOrEmpty(eftsFile["Collector", 0, 0]))
    {
      enrollment.IsCollector = eftsFile["Collector", 0, 0] == "Y";
    }

    if (enrollment.EnrollmentType.StartsWith("MITANIA") || enrollment.EnrollmentType.StartsWith("COP"))
    {
      enrollment.DCN = eftsFile[RecordType.Demographics, "DCN", 0, 0];
      // A PreferredFinger value that does not parse as a FingerPosition maps to Unknown.
      enrollment.EndorsementFinger = FingerName.GetFingerName(Enum.TryParse(eftsFile["PreferredFinger", 0, 0], out FingerPosition prefFinger) ? prefFinger : FingerPosition.Unknown);
      if (eftsFile["TPW", 0, 0] == "1") enrollment.EndorsementType = Enums.EndorsementType.ThirdPartyWaiver;
      // VAO is checked after TPW, so when both are 1 the endorsement ends up as VulnerableSector.
      if (eftsFile["VAO", 0, 0] == "1") enrollment.EndorsementType = Enums.EndorsementType.VulnerableSector;
      if (eftsFile["APT", 0, "TYP"] == "1") enrollment.EnrollmentType = "COP Ink";
    }

    if (enrollment.EnrollmentType.StartsWith("California"))
    {
      enrollment.ATI = eftsFile[RecordType.Demographics, "ATI", 0, 0];
    }
  }
}
