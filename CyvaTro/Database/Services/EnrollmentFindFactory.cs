/*
 * Picks which of the imported enrollment finders handles an EFTS file and hands the lookup to it.
 * A finder whose IsValid accepts the file wins; otherwise the one marked IsDefault is used.
 */
using System.ComponentModel.Composition;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;

namespace CyvaTro.Database.Services;

[Export(typeof(IEnrollmentFindFactory))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class EnrollmentFindFactory : IEnrollmentFindFactory
{
  private IEnrollmentFinder[] enrollmentFinders;

  [ImportingConstructor]
  public EnrollmentFindFactory([ImportMany] IEnrollmentFinder[] _enrollmentFinders)
  {
    enrollmentFinders = _enrollmentFinders;
  }
  public async Task<Enrollment?> GetEnrollmentAsync(EftsFile eftsFile)
  {
    ArgumentNullException.ThrowIfNull(eftsFile);

    // A file whose transaction matched no validation has no description, so it is rejected here
    // with its TOT, ORI and DAI in the message.
    if (eftsFile.Validation.Description == null)
    {
      throw new InvalidOperationException($"GetEnrollmentAsync failed for file as validation was not found for TOT: {eftsFile.Transaction.TOT} ORI: {eftsFile.Transaction.ORI} DAI: {eftsFile.Transaction.DAI}");
    }

    IEnrollmentFinder finder = GetEnrollmentFinder(eftsFile);

    return await finder.FindByEftAsync(eftsFile);
  }

  private IEnrollmentFinder GetEnrollmentFinder(EftsFile eftsFile)
  {
    // SingleOrDefault throws if two finders accept the same file.
    var enrollmentFinder = enrollmentFinders.SingleOrDefault(x => x.IsValid(eftsFile));
    if (enrollmentFinder is not null)
      return enrollmentFinder;

    return enrollmentFinders.SingleOrDefault(x => x.IsDefault)!;
  }
}
