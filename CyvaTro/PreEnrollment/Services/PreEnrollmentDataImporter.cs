/*
 * Fetches pre-enrollment data as a raw JsonObject and refuses to run while the user is offline.
 * Lookups by last name and birth date, and barcodes without an "sc" prefix, first refresh the
 * user's token. They then call the Api host's barcodePreEnrollment route with that token as a
 * bearer token. Barcodes with the prefix go to the ApimEnrollment PreEnrollment route with no
 * token refresh or bearer header. For every HTTP failure the response error is logged through
 * IEventWriter and rethrown as a DataAccessException.
 */
using System.ComponentModel.Composition;
using System.Text.Json.Nodes;
using CyvaTro.Abstract;
using CyvaTro.Exceptions;
using CyvaTro.Extensions;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using Flurl;
using Flurl.Http;

namespace CyvaTro.PreEnrollment.Services;

[Export(typeof(IPreEnrollmentDataImporter))]
public class PreEnrollmentDataImporter : IPreEnrollmentDataImporter
{
    private readonly IWebsiteInfoDataAccess _websiteInfo;
    private readonly ICurrentUser _currentUser;
    private readonly IEventWriter _eventWriter;

    [ImportingConstructor]
    public PreEnrollmentDataImporter(IWebsiteInfoDataAccess websiteInfo, ICurrentUser currentUser, IEventWriter eventWriter)
    {
        _websiteInfo = websiteInfo;
        _currentUser = currentUser;
        _eventWriter = eventWriter;
    }

    public async Task<JsonObject> GetDataFromServer(string lastName, string dateOfBirth)
    {
        // Checked before the token refresh, so an offline user gets this message and not a token
        // error.
        if (_currentUser.IsOffline)
            throw new InvalidOperationException("Cannot connect to server while offline");

        try
        {
            // The token is refreshed on every call, before TokenResponse is read below.
            await _currentUser.UpdateTokenAsync();
        }
        catch (Exception ex)
        {
            _eventWriter.Write(ex);

            // The original exception is only logged; callers see this fixed message in its place.
            throw new InvalidOperationException("Invalid User Access Token");
        }

        try
        {
            // GET Api/api/barcodePreEnrollment/{lastName}/{dateOfBirth}: last name Smith and birth
            // date D give .../barcodePreEnrollment/Smith/D.
            return await _websiteInfo.Api.WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
                .AppendPathSegments("api", "barcodePreEnrollment", lastName, dateOfBirth).GetJsonAsync<JsonObject>();
        }
        catch (FlurlHttpException ex)
        {
            // Logged before the 401 swap, so the event log keeps the server's error even when
            // callers get the exception message.
            var apimApplicationException = await ex.GetResponseErrorAsync();
            _eventWriter.Write(apimApplicationException);
            if (ex.StatusCode == 401)
            {
                apimApplicationException = ex.Message;
            }
            throw new DataAccessException(apimApplicationException, true);
        }
        catch (Exception ex)
        {
            // Any other failure keeps only the message of its innermost exception.
            throw new DataAccessException(ex.GetBaseException().Message, true);
        }
    }

    /// <summary>
    /// The offline check here covers both branches; the token refresh happens only in the admin
    /// branch.
    /// </summary>
    public async Task<JsonObject> GetDataFromServer(string key)
    {
        if (_currentUser.IsOffline)
            throw new InvalidOperationException("Cannot connect to server while offline");

        try
        {
            if (CheckIsBarcodeScheduling(key))
            {
                return await GetPreEnrollmentFromScheduling(key);
            }
            
            return await GetPreEnrollmentFromAdmin(key);
        }
        catch
        {
            // Exceptions from either branch pass through unchanged.
            throw;
        }
    }

    private bool CheckIsBarcodeScheduling(string barcode)
    {
        if (!string.IsNullOrWhiteSpace(barcode))
        {
            // Null or whitespace is never a scheduling barcode. Otherwise the test ignores case,
            // so "SC-12" and "sc-12" match and "ASC" does not.
            return barcode.ToLower().StartsWith("sc");
        }

        return false;
    }

    private async Task<JsonObject> GetPreEnrollmentFromAdmin(string barcode)
    {
        try
        {
            await _currentUser.UpdateTokenAsync();
        }
        catch (Exception ex)
        {
            _eventWriter.Write(ex);

            throw new InvalidOperationException("Invalid User Access Token");
        }

        try
        {
            return await _websiteInfo.Api.WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
                .AppendPathSegments("api", "barcodePreEnrollment", barcode).GetJsonAsync<JsonObject>();
        }
        catch (FlurlHttpException ex)
        {
            var apimApplicationException = await ex.GetResponseErrorAsync();
            _eventWriter.Write(apimApplicationException);
            if (ex.StatusCode == 401)
            {
                apimApplicationException = ex.Message;
            }
            throw new DataAccessException(apimApplicationException, true);
        }
        catch (Exception ex)
        {
            throw new DataAccessException(ex.GetBaseException().Message, true);
        }
    }

    private async Task<JsonObject> GetPreEnrollmentFromScheduling(string barcode)
    {
        try
        {
            // GET ApimEnrollment/PreEnrollment/{barcode}, sent without the user's bearer token.
            return await _websiteInfo.ApimEnrollment
                .AppendPathSegments("PreEnrollment", barcode).GetJsonAsync<JsonObject>();
        }
        catch (FlurlHttpException ex)
        {
            var apimApplicationException = await ex.GetResponseErrorAsync();
            _eventWriter.Write(apimApplicationException);
            if (ex.StatusCode == 401)
            {
                apimApplicationException = ex.Message;
            }
            throw new DataAccessException(apimApplicationException, true);
        }
        catch (Exception ex)
        {
            throw new DataAccessException(ex.GetBaseException().Message, true);
        }
    }
}
