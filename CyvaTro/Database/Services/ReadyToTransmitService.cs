/*
 * Counts and lists the enrollments still awaiting transmission, meaning those with any status
 * other than Invalid and Transmitted. Each call opens and disposes its own database instance.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Enums;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;

namespace CyvaTro.Database.Services;

[Export(typeof(IReadyToTransmitService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class ReadyToTransmitService : IReadyToTransmitService
{
  private readonly ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;

  [ImportingConstructor]
  public ReadyToTransmitService(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory)
  {
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
  }

  public int Count()
  {
    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    // Count runs synchronously as a single database count; its two status filters must stay
    // identical to those in ListAsync, or a displayed count and list will disagree.
    return enrollmentDatabaseLifetime.Value.Enrollments
      .Where(x => x.EnrollmentStatus != EnrollmentStatus.Invalid)
      .Where(x => x.EnrollmentStatus != EnrollmentStatus.Transmitted)
      .Count();
  }

  public async Task<ObservableCollection<Enrollment>> ListAsync()
  {
    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    // The rows are read without tracking and sorted by last name, and the array is then copied
    // into a new observable collection.
    var enrollments = await enrollmentDatabaseLifetime.Value.Enrollments
      .AsNoTracking()
      .Where(x => x.EnrollmentStatus != EnrollmentStatus.Invalid)
      .Where(x => x.EnrollmentStatus != EnrollmentStatus.Transmitted)
      .OrderBy(x => x.LastName)
      .ToArrayAsync();

    return [.. enrollments];
  }
}
