using System.Security;
using System.Threading.Tasks;
using CyvaTro.Concrete;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin {

  /// <summary>
  /// Web Api Authorization Interface
  /// </summary>
  public interface IAuthorizationDataAccess {
    /// <summary>
    /// Task.  Gets a token authorization using the user name and password saved in memory var 
    /// the station as we used to authorize ourselves to the web services as a station.  
    /// </summary>
    /// <returns></returns>
    Task<TokenResponse> GetToken();

    /// <summary>
    /// Gets a token authorization using the given domain, user name and password saved in memory var 
    /// the station as we used to authorize ourselves to the web services as a station.  
    /// </summary>
    /// <param name="domain">AD Domain</param>
    /// <returns></returns>
    Task<TokenResponse> GetToken(string domain);

    /// <summary>
    /// Task.  Gets an authorization token using the given credentials to authorize against the web services
    /// </summary>
    /// <param name="userName">Name of the user</param>
    /// <param name="password">Secure Password</param>
    /// <returns></returns>
    Task<TokenResponse> GetToken(string userName, SecureString password);

    /// <summary>
    /// Gets an authorization token using the given credentials to authorize against the web services
    /// </summary>
    /// <param name="domain">Domain Name of the user</param>
    /// <param name="userName">Name of the user</param>
    /// <param name="password">Secure Password</param>
    /// <returns></returns>
    Task<TokenResponse> GetToken(string domain, string userName, string password);
  }
}
