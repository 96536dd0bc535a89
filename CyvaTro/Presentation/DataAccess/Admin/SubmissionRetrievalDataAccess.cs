/*
 * Fetches one page of enrollments from the Api using the current user's refreshed bearer token. It
 * returns null when offline or on any failure and logs failures through the event writer, so
 * callers must treat null as no data.
 */
using System;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.DataAccess.Admin
{
  /// <summary>
  /// Enrollment Retrieval Service
  /// </summary>
  [Export(typeof(ISubmissionRetrievalDataAccess))]
  public class SubmissionRetrievalDataAccess : ISubmissionRetrievalDataAccess
  {
    private readonly ICurrentUser _currentUser;
    private readonly IEventWriter _eventWriter;
    private readonly IWebsiteInfoDataAccess _websiteInfoDataAccess;

    /// <summary>
    /// Initialize with services
    /// </summary>
    /// <param name="_currentUser">Current Logged-in User</param>
    /// <param name="_eventWriter">Event Writer</param>
    /// <param name="_websiteInfo">Website Information</param>
    [ImportingConstructor]
    public SubmissionRetrievalDataAccess(ICurrentUser _currentUser, IEventWriter _eventWriter, IWebsiteInfoDataAccess _websiteInfo)
    {
      // The parameter has the same name as the field, so this. is needed for the field to be set.
      this._currentUser = _currentUser;
      this._eventWriter = _eventWriter;
      _websiteInfoDataAccess = _websiteInfo;
    }

    /// <summary>
    /// Get a paging list from the server
    /// </summary>
    /// <param name="pageNumber">Current Page Numer</param>
    /// <param name="sortOrder">Sort Order</param>
    /// <param name="query">Search Query</param>
    /// <returns></returns>
    public async Task<PagingList<Enrollment>> GetSubmissions(int pageNumber, string sortOrder, string query = null)
    {
      // Going offline returns null without logging anything.
      if (_currentUser.IsOffline) { return null; }

      try {
        // The token is refreshed first so that the AuthToken read below is current; a failure here
        // is caught and logged as well.
        await _currentUser.UpdateTokenAsync();
        // Page 2 with query "smith" and a null sortOrder requests
        // api/applicant/page/2?query=smith, because null parameters are dropped. The "name"
        // default exists only on the interface, so it applies only to calls made through
        // ISubmissionRetrievalDataAccess.
        return await _websiteInfoDataAccess.Api
          .AppendPathSegments("api", "applicant", "page", pageNumber)
          .SetQueryParam("query", query, NullValueHandling.Remove)
          .SetQueryParam("sortOrder", sortOrder, NullValueHandling.Remove)
          .WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
          .GetJsonAsync<PagingList<Enrollment>>();
      }
      catch (Exception error) {
        // Every exception type is caught here, not just HTTP ones.
        _eventWriter.Write(error);
        return null;
      }
    }
  }
}
