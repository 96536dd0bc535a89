using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Channeling;
using CyvaTro.Presentation.Contracts;

namespace CyvaTro.Presentation.Abstract.DataAccess.Channeling {
  /// <summary>
  /// Interface to Channeling Api for enrollment transactions
  /// </summary>
  public interface IEnrollmentDataAccess {
    /// <summary>
    /// Returns paginated enrollment responses and the number of pages remaining
    /// </summary>
    /// <param name="enrollmentPagination"></param>
    /// <returns></returns>
    Task<EnrollmentPaginationDetails> GetEnrollments(EnrollmentPagination enrollmentPagination);

    /// <summary>
    /// Forces a COP image (if any) on the server back to the CSC
    /// </summary>
    /// <param name="enrollmentId">Enrollment Id</param>
    /// <returns>A <see cref="System.ComponentModel.DataAnnotations.DataType.ImageUrl"/> where the image can be displayed from the CSC server, or an error</returns>
    Task<string> UpdateCOP(Guid enrollmentId);

    /// <summary>
    /// Returns the status of the given enrollment record requested by the EIN number (or tcn) or UniqueId.
    /// </summary>
    /// <param name="referenceId">Unique Enrollment Id (a.k.a. EIN)</param>
    /// <returns></returns>
    Task<Dictionary<string, EnrollmentStatus>> GetEnrollmentStatusesAsync(string[] referenceId);

    /// <summary>
    /// Returns the contracts for which are classifed as the submissions for the given enrollment as a read-only collection
    /// </summary>
    /// <param name="enrollmentId"></param>
    /// <returns></returns>
    Task<SubmissionResponse[]> GetSubmissionsAsync(Guid enrollmentId);
  }
}
