using System.Threading.Tasks;
using CyvaTro.Contracts.Enums;
using CyvaTro.Database.Entities;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Submittor Service Interface.  This interface is an interface only and is imported by other modules to export
  /// efts files.    Implementations of this interface are exported by submittor implementations in external
  /// modules to export the efts files to some destination.   This service only works on EFTS/EBTS files, each of which
  /// may have its own specific export implementation.
  /// </summary>
  public interface ISubmissionService {

    /// <summary>
    /// Checks to see if this station can submit the given transaction typically based on location, i.e. this
    /// station can submit an EBTS applicant file.
    /// </summary>
    /// <param name="tot">Type of Transaction</param>
    /// <param name="ori">Originating Agency Identifier</param>
    /// <param name="dai">Destination Agency Identifier</param>
    /// <returns></returns>
    bool CanSubmit(string tot, string ori, string dai, EnrollmentStatus? enrollmentStatus);

    /// <summary>
    /// Sends the files to status to completed
    /// </summary>
    /// <param name="transactions"></param>
    /// <returns></returns>
    Task<string> SubmitAsync(Enrollment[] transactions);
  }
}
