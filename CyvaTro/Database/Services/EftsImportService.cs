/*
 * Imports EFTS files into the enrollment database, either from the given paths or from every file
 * in the configured EFTS directory. Each file is read through the encryption factory, parsed,
 * given a validation, and matched to an enrollment by TCN, first among entities already tracked in
 * this call and then through the find factory. Unmatched files create new enrollments, and all
 * changes share one context that is saved once after the loop.
 */
using System.IO;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.TransactionTypes;
using CyvaTro.Persistence.Abstract;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;

namespace CyvaTro.Database.Services;

[Export(typeof(IEftsImportService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
[SuppressMessage("Style", "IDE0044:Add readonly modifier")]
public class EftsImportService : IEftsImportService
{
  private IFileLocations fileLocations;
  private IEncryptionFactory encryptionFactory;
  private IVerifyEftsFactory verifyEftsFactory;
  private IEnrollmentFindFactory enrollmentFindFactory;
  private IUpdateDatabaseService updateDatabaseService;
  private ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;

  [ImportingConstructor]
  public EftsImportService(
    IFileLocations _fileLocations, 
    IEncryptionFactory _encryptionFactory, 
    IVerifyEftsFactory _verifyEftsFactory,
    IEnrollmentFindFactory _enrollmentFindFactory,
    IUpdateDatabaseService _updateDatabaseService,
    ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory)
  {
    fileLocations = _fileLocations;
    encryptionFactory = _encryptionFactory;
    verifyEftsFactory = _verifyEftsFactory;
    enrollmentFindFactory = _enrollmentFindFactory;
    updateDatabaseService = _updateDatabaseService;
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
  }

  /// <summary>
  /// Returns one entry per imported file, so an enrollment matched by several files appears several
  /// times. Files whose data is null or that throw FormatException add no entry.
  /// </summary>
  public async Task<(Enrollment Enrollment, bool New)[]> ImportAsync(string[]? filePaths = null)
  {
    filePaths ??= Directory.GetFiles(fileLocations.EftsFileDirectory);

    var enrollments = new List<(Enrollment, bool)>();

    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    EnrollmentDatabase enrollmentDatabase = enrollmentDatabaseLifetime.Value;

    foreach (string path in filePaths)
    {
      byte[] rawData = await encryptionFactory.ReadAsync(path);

      if (rawData is not null)
      {
        try
        {
          using EftsFile eftsFile = new(rawData);

          verifyEftsFactory.ReadValidation(eftsFile);

          // If reading the validation left no description, NFUF becomes the file's validation.
          if (eftsFile.Validation.Description is null)
          {
            eftsFile.Validation = new NFUF();
          }

          // Enrollments added earlier in this loop are not saved yet, so the tracked set is
          // searched first. For example, two files with the same TCN give one added enrollment,
          // reported as (e, true) and then (e, false).
          var enrollment = enrollmentDatabase.Enrollments.Local.FirstOrDefault(e => e.TCN == eftsFile.Transaction.TCN)
            ?? await enrollmentFindFactory.GetEnrollmentAsync(eftsFile);
          if (enrollment is null)
          {
            enrollment = new();
            updateDatabaseService.Update(enrollment, eftsFile);
            enrollmentDatabase.Enrollments.Add(enrollment);
            enrollments.Add((enrollment, true));
          }
          else
          {
            updateDatabaseService.Update(enrollment, eftsFile);
            // An enrollment added in this call must stay Added, because marking it Modified would
            // make SaveChanges update a row that was never inserted.
            if (enrollmentDatabase.Entry(enrollment).State != EntityState.Added)
              enrollmentDatabase.Entry(enrollment).State = EntityState.Modified;
            enrollments.Add((enrollment, false));
          }
        }
        catch (FormatException)
        {
        }
      }
    }

    // Changes from all files are saved together in this one call after the loop.
    await enrollmentDatabase.SaveChangesAsync();

    return [.. enrollments];
  }
}
