using System;
using System.Threading.Tasks;
using CyvaTro.Presentation.Contracts;

namespace CyvaTro.Presentation.Abstract.DataAccess.Channeling {
  /// <summary>
  /// Interface to Channeling Api for submission transactions
  /// </summary>
  public interface ISubmissionDataAccess {
    /// <summary>
    /// Gets the validation results of the provided transaction control number from the server
    /// </summary>
    /// <param name="submissionId">Submission Id</param>
    /// <returns></returns>
    Task<ResultInformation> GetResultsAsync(Guid submissionId);
  }
}
