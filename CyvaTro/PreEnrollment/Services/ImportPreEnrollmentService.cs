/*
 * Fetches a scheduling pre-enrollment for an appointment from the ApimEnrollment endpoint and
 * turns any failure into a DataAccessException. The station location from AdministrationSettings
 * is appended as the last path segment. The class is exported as non-shared, so each import gets
 * its own instance.
 */
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Exceptions;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using System.ComponentModel.Composition;
using Flurl;
using Flurl.Http;

namespace CyvaTro.PreEnrollment.Services;

[Export(typeof(IImportPreEnrollmentService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
class ImportPreEnrollmentService : IImportPreEnrollmentService
{
    private readonly AdministrationSettings _administrationSettings;
    private readonly IWebsiteInfoDataAccess _websiteInfo;

    [ImportingConstructor]
    public ImportPreEnrollmentService(AdministrationSettings _administrationSettings, IWebsiteInfoDataAccess _websiteInfo)
    {
        this._administrationSettings = _administrationSettings;
        this._websiteInfo = _websiteInfo;
    }

    public async Task<SchedulingPreEnrollment> GetAsync(string appointmentId, string dateOfBirth, string tcr = null)
    {
        try
        {
            // Builds ApimEnrollment/kiosk/{appointmentId}/{dateOfBirth}/{Location}: appointment X,
            // birth date D and location L give kiosk/X/D/L, with ?tcr=T added only when tcr is not
            // null.
            return await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk", appointmentId, dateOfBirth, _administrationSettings.Location).SetQueryParam("tcr", tcr, false, Flurl.NullValueHandling.Remove).GetJsonAsync<SchedulingPreEnrollment>();
        }
        catch (FlurlHttpException ex)
        {
            // The response body becomes the message, except on 401, where Flurl's own exception
            // message is used.
            var apimApplicationException = await ex.GetResponseStringAsync();
            if (ex.StatusCode == 401)
            {
                apimApplicationException = ex.Message;
            }
            // It is thrown from inside a catch block, so the general catch below does not wrap it
            // again.
            throw new DataAccessException(apimApplicationException, true);
        }
        catch (Exception ex)
        {
            throw new DataAccessException(ex.GetBaseException().Message, true);
        }
    }
}
