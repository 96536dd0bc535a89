using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace CyvaTro.Presentation.Abstract {

  /// <summary>
  /// Contract for Acquiring an AD Token
  /// </summary>
  public interface IADTokenService {

    /// <summary>
    /// Gets the token for the user
    /// </summary>
    /// <param name="scope">Token scope</param>
    /// <returns></returns>
    Task<string> GetTokenAsync(string[] scope);

    /// <summary>
    /// Gets the current account information
    /// </summary>
    /// <param name="scope">Token scope (to allow select account silent option)</param>
    /// <returns></returns>
    Task<IAccount> GetAccountAsync(string[] scope);

    /// <summary>
    /// Signs out the logged-in user
    /// </summary>
    void ClearAccount();

    /// <summary>
    /// Logs the given user off
    /// </summary>
    /// <returns></returns>
    Task LogOffAsync();
  }
}
