using System.Threading.Tasks;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  /// <summary>
  /// Interface to retrieve a transaction from the server -
  /// used FLURL client, and not a flurl client extension library.   this interface could
  /// also use WebRequest.
  /// </summary>
  public interface ITransactionDataAccess
  {
    /// <summary>
    /// Gets this transaction
    /// </summary>
    /// <param name="encryptedId">Encrypted string from QR Code</param>
    /// <returns></returns>
    Task<Applicant> GetTransaction(string encryptedId);

    /// <summary>
    /// Gets an applicant given last name and ssn
    /// </summary>
    /// <param name="lastName"></param>
    /// <param name="socialSecurity"></param>
    /// <returns></returns>
    Task<Applicant> GetTransaction(string lastName, string socialSecurity);
  }
}
