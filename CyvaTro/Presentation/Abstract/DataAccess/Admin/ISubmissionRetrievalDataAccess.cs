using System.Threading.Tasks;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin {
  /// <summary>
  /// Interface for retrieving Transaction Lists from the server
  /// </summary>
  public interface ISubmissionRetrievalDataAccess {
    /// <summary>
    /// Gets a list of transactions given a page number
    /// </summary>
    /// <param name="pageNumber"></param>
    /// <param name="sortOrder"></param>
    /// <param name="query"></param>
    /// <returns></returns>
    Task<PagingList<Enrollment>> GetSubmissions(int pageNumber, string sortOrder = "name", string query = null);
  }
}
