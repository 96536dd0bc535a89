/*
 * Looks up the stored enrollment whose TCN matches the TCN field of an EFTS file, opening a fresh
 * database instance for each lookup. It acts as the fallback finder: IsValid never claims a file,
 * so the find factory reaches it only through IsDefault.
 */
using System.ComponentModel.Composition;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type01;

namespace CyvaTro.Database.Services;

[Export(typeof(IEnrollmentFinder))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class DefaultEnrollmentFinder : IEnrollmentFinder
{
  private readonly ExportFactory<EnrollmentDatabase> enrollmentDatabaseFactory;

  [ImportingConstructor]
  public DefaultEnrollmentFinder(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory)
  {
    enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
  }

  public bool IsDefault => true;

  public bool IsValid(EftsFile eftsFile)
  {
    return false;
  }

  public async Task<Enrollment?> FindByEftAsync(EftsFile eftFile)
  {
    string tcn = eftFile.GetField<TCN>();

    // A null TCN throws ArgumentNullException and an empty one throws ArgumentException, so a file
    // without a TCN never reaches the query.
    ArgumentException.ThrowIfNullOrEmpty(tcn);

    using ExportLifetimeContext<EnrollmentDatabase> enrollmentDatabaseLifetime = enrollmentDatabaseFactory.CreateExport();

    return await enrollmentDatabaseLifetime.Value.Enrollments.SingleOrDefaultAsync(e => e.TCN == tcn);
  }
}
