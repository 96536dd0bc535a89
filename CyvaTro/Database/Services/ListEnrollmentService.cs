/*
 * Loads every enrollment, ordered by last name, into an observable collection for display.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;

namespace CyvaTro.Database.Services;

[Export(typeof(IListEnrollmentService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class ListEnrollmentService : IListEnrollmentService
{
  private readonly ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;
  private readonly IEventWriter eventWriter;

  [ImportingConstructor]
  public ListEnrollmentService(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory, IEventWriter _eventWriter)
  {
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
    eventWriter = _eventWriter;
  }

  public async Task<ObservableCollection<Enrollment>> ListAsync()
  {
    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    try
    {
      // AsNoTracking fits here because the database instance is disposed when the method returns,
      // so these entities are only read and never saved through it.
      var enrollments = await enrollmentDatabaseLifetime.Value.Enrollments
        .AsNoTracking()
        .OrderBy(x => x.LastName)
        .ToArrayAsync();

      return [.. enrollments];
    }
    catch (Exception ex)
    {
      // Errors are logged and swallowed, and the caller then receives an empty collection, which
      // looks the same as a database with no enrollments.
      eventWriter.Write(ex, "SQLite exception in ListAsync", EventLogEntryType.Error);
    }

    return [];
  }
}
