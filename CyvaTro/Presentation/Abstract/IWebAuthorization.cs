using System.Threading.Tasks;
using CyvaTro.Concrete;

namespace CyvaTro.Presentation.Abstract {

  /// <summary>
  /// Contract for connecting to a remote resource and getting authorization
  /// </summary>
  public interface IWebAuthorization {

    /// <summary>
    /// Gets the web authorization token for the given user
    /// </summary>
    /// <param name="domain">Domain</param>
    /// <param name="userName">User Name</param>
    /// <param name="password">Password</param>
    /// <returns></returns>
    Task<AuthorizationToken> GetToken(string domain, string userName, string password);
  }
}
