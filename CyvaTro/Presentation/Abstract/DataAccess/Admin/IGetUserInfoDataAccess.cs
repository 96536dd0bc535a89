using System.Threading.Tasks;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin {
  /// <summary>
  /// Interface for Getting User Information
  /// </summary>
  public interface IGetUserInfoDataAccess {

    /// <summary>
    /// Gets the Api user information
    /// </summary>
    /// <param name="bearerToken">Api Authorization Token</param>
    /// <returns></returns>
    Task<UserInformation> GetUser(string bearerToken);
  }
}
