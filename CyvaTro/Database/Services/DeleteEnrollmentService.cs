/*
 * Deletes one enrollment row by id and then removes the EFTS files named after its TCN. The TCN is
 * read before the row is deleted, since it cannot be looked up afterwards, and any failure along
 * the way is written to the event log rather than thrown.
 */
using System.IO;
using System.ComponentModel.Composition;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Abstract;

namespace CyvaTro.Database.Services;

[Export(typeof(IDeleteEnrollmentService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class DeleteEnrollmentService : IDeleteEnrollmentService
{
  private readonly ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;
  private readonly IFileLocations fileLocations;
  private readonly IEventWriter eventWriter;

  [ImportingConstructor]
  public DeleteEnrollmentService(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory, IFileLocations _fileLocations, IEventWriter _eventWriter)
  {
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
    fileLocations = _fileLocations;
    eventWriter = _eventWriter;
  }

  public async Task DeleteAsync(Guid id)
  {
    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    EnrollmentDatabase enrollmentDatabase = enrollmentDatabaseLifetime.Value;

    try
    {
      var tcn = await enrollmentDatabase.Enrollments.Where(x => x.EnrollmentId == id).Select(x => x.TCN).SingleOrDefaultAsync();
      await enrollmentDatabase.Enrollments.Where(x => x.EnrollmentId == id).ExecuteDeleteAsync();

      DeleteEftFile(tcn);
    }
    catch (Exception ex)
    {
      eventWriter.Write(ex, "Exception during DeleteAsync", EventLogEntryType.Error);
    }
  }

  private void DeleteEftFile(string tcn)
  {
    // An unknown id yields a null TCN, so the row delete removes nothing and no files are touched.
    if (string.IsNullOrEmpty(tcn))
      return;

    // The pattern matches every extension for that TCN, so for a TCN of ABC123 both ABC123.eft and
    // ABC123.bak are removed.
    var files = Directory.GetFiles(fileLocations.EftsFileDirectory, $"{tcn}.*");
    foreach (string file in files)
    {
      File.Delete(file);
    }
  }
}
