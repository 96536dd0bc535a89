/*
 * Rebuilds an empty enrollment database by importing the EFTS files already on disk, but only when
 * there are few of them.
 */
using System.IO;
using System.ComponentModel.Composition;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Abstract;

namespace CyvaTro.Database.Services;

[Export(typeof(ISyncDatabaseService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class SyncDatabaseService : ISyncDatabaseService
{
  private readonly ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;
  private readonly IFileLocations fileLocations;
  private readonly IEftsImportService eftsImportService;
  private const int SyncThreshold = 10;

  [ImportingConstructor]
  public SyncDatabaseService(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory, IFileLocations _fileLocations, IEftsImportService _eftsImportService)
  {
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
    fileLocations = _fileLocations;
    eftsImportService = _eftsImportService;
  }

  /// <summary>
  /// The nullable result has three meanings: null when the database already holds enrollments and
  /// nothing is done, false when the directory holds more than SyncThreshold files, and true after
  /// importing them.
  /// </summary>
  public async Task<bool?> SyncDatabaseAsync()
  {
    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    if (await enrollmentDatabaseLifetime.Value.Enrollments.AnyAsync())
    {
      return null;
    }

    var eftsFiles = Directory.GetFiles(fileLocations.EftsFileDirectory);

    // With the threshold of 10, ten files are imported, but eleven return false without importing
    // any.
    if (eftsFiles.Length > SyncThreshold)
    {
      return false;
    }

    await eftsImportService.ImportAsync(eftsFiles);

    return true;
  }
}
