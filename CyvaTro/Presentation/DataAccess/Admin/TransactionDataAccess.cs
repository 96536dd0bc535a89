/*
 * Looks up an applicant through an authenticated web API, keyed either by a string read from a QR
 * code or by last name joined to social security number. Both public lookups pass their key to one
 * private method, which refreshes the user's token, sends a GET to the applicant endpoint and
 * reads the JSON reply.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.DataAccess.Admin
{
  /// <summary>
  /// Store Transaction
  /// </summary>
  [Export(typeof(ITransactionDataAccess))]
  public class TransactionDataAccess : ITransactionDataAccess
  {
    private readonly IWebsiteInfoDataAccess _websiteInfo;
    private readonly ICurrentUser _currentUser;
    private readonly IEventWriter _eventWriter;

    [ImportingConstructor]
    public TransactionDataAccess(ICurrentUser currentUser, IEventWriter eventWriter, IWebsiteInfoDataAccess websiteInfo)
    {
      _currentUser = currentUser;
      _eventWriter = eventWriter;
      _websiteInfo = websiteInfo;
    }

    /// <summary>
    /// Gets this transaction
    /// </summary>
    /// <param name="encryptedId">Encrypted string from QR Code</param>
    /// <returns></returns>
    public async Task<Applicant> GetTransaction(string encryptedId)
    {
      return await GetApplicant(encryptedId);
    }

    /// <summary>
    /// Gets an applicant given last name and ssn
    /// </summary>
    /// <param name="lastName"></param>
    /// <param name="socialSecurity"></param>
    /// <returns></returns>
    public async Task<Applicant> GetTransaction(string lastName, string socialSecurity)
    {
      // Last name is trimmed and must not be null; a null social security number adds nothing, so
      // " Smith " and " 123 " give "Smith123".
      var key = (lastName.Trim() + socialSecurity?.Trim());
      return await GetApplicant(key);
    }

    private async Task<Applicant> GetApplicant(string key)
    {

      // Offline users get null without any network call.
      if (_currentUser.IsOffline) { return null; }

      try {
        // Refreshing first keeps the token read below current.
        await _currentUser.UpdateTokenAsync();
      }
      catch (Exception error) {
        _eventWriter.Write(error);
        // Only the logged error keeps the original cause; callers see just this exception.
        throw new InvalidOperationException("Invalid User Access Token");
      }

      try {
        // With true, Flurl fully encodes the key, so characters like '/' stay in one segment.
        return await _websiteInfo.Api
          .WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
          .AppendPathSegments("api/applicant")
          .AppendPathSegment(key, true)
          .GetAsync()
          .ReceiveJson<Applicant>();
      }
      catch (Exception error) {
        _eventWriter.Write(error);
        // Request and deserialization failures also return null, like the offline case.
        return null;
      }
    }
  }
}
