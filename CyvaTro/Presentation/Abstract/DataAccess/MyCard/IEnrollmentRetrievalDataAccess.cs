using System.Threading.Tasks;
using CyvaTro.Contracts.Models.MyCard;
using CyvaTro.Integration.Common.Models.Pagination;

namespace CyvaTro.Presentation.Abstract.DataAccess.MyCard {
  /// <summary>
  /// My Card Enrollment Retrieval User Interface
  /// </summary>
  public interface IEnrollmentRetrievalDataAccess {

    /// <summary>
    /// Task, gets a paginated list of enrollments based on a <param name="request"></param>
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<PaginationResult<EnrollmentPagination>> GetEnrollments(EnrollmentSearchRequest request);

    /// <summary>
    /// Task, gets the efts file data of an enrollment
    /// </summary>
    /// <param name="enrollmentEfts"></param>
    /// <returns></returns>
    Task<byte[]> GetEnrollmentEfts(EnrollmentEftsRequest enrollmentEfts);

    /// <summary>
    /// Updates the status of the given enrollment guid
    /// </summary>
    /// <param name="request">Request containing Enrollment Id, Status, Message info and flag whether to unlock the enrollment record</param>
    /// <returns></returns>
    Task UpdateEnrollmentActivity(EnrollmentUpdateActivityRequest request);
  }
}
