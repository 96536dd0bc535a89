/*
 * Wraps the kiosk enrollment endpoints under the ApimEnrollment base URL. Each request path is
 * built from fixed segments plus the arguments, and several calls also add the station location
 * from AdministrationSettings. Submission reads the technician username and the transmit-only flag
 * from the shared app store, so a login and a loaded pre-enrollment summary must exist before
 * SubmitEFTS runs. Most calls let Flurl exceptions reach the caller. GetApplicantName replaces
 * them with an Exception holding the response body, while the station settings and printer calls
 * write failures to the event log and swallow them.
 */
using Polly;
using Flurl;
using Flurl.Http;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Scheduling;
using CyvaTro.Contracts.Models.Settings;
using CyvaTro.Contracts.Models.Shipping;
using CyvaTro.Efts;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Helpers;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Infrastructure;
using CyvaTro.Printing.Concrete;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;

namespace CyvaTro.Lite.Services;

/// <summary>
/// Shared creation policy means MEF gives every importer in the container the same instance.
/// </summary>
[PartCreationPolicy(CreationPolicy.Shared)]
public class ApiPortalService : IApiPortalService
{
    private readonly AdministrationSettings _administrationSettings;
    private readonly IWebsiteInfoDataAccess _websiteInfo;
    private readonly CardPrintSettings _cardPrintSettings;
    private readonly ISchedulingSubmitService _schedulingSubmitService;
    private readonly IAppStore _appStore;

    [ImportingConstructor]
    public ApiPortalService(
        AdministrationSettings administrationSettings,
        ISchedulingSubmitService schedulingSubmitService,
        IAppStore appStore,
        CardPrintSettings cardPrintSettings,
        IWebsiteInfoDataAccess websiteInfo)
    {
        _administrationSettings = administrationSettings;
        _schedulingSubmitService = schedulingSubmitService;
        _appStore = appStore;
        _cardPrintSettings = cardPrintSettings;
        _websiteInfo = websiteInfo;
    }

    /// <summary>
    /// GETs kiosk/name/{appointmentId} as plain text; on an HTTP failure the server's response body
    /// becomes the message of a general Exception, so callers see the server's text rather than
    /// Flurl's details.
    /// </summary>
    public async Task<string> GetApplicantName(string appointmentId)
    {
        try
        {
            return await _websiteInfo.ApimEnrollment
                .AppendPathSegments("kiosk", "name", appointmentId)
                .GetStringAsync();
        }
        catch (FlurlHttpException ex)
        {
            throw new Exception(await ex.GetResponseStringAsync());
        }
    }

    /// <summary>
    /// Builds a path such as kiosk/{appointmentId}/{dobMonthAndDay}/{location} and maps the
    /// scheduling model to the summary type the rest of the app uses; HTTP errors are not caught
    /// here.
    /// </summary>
    public async Task<PreEnrollmentDataSummary> ValidateRegistrationCode(string appointmentId, string dobMonthAndDay)
    {
        var preEnrollmentData = await _websiteInfo.ApimEnrollment
            .AppendPathSegments("kiosk", appointmentId, dobMonthAndDay, _administrationSettings.Location)
            .GetJsonAsync<SchedulingPreEnrollment>();

        return preEnrollmentData.ConvertSchedulingPreEnrollment();
    }

    public async Task<string[]> SubmitEFTS(EftsFile eftsFile, string appointmentId)
    {
        // The last argument is true unless the current pre-enrollment is transmit-only, which
        // reads _appStore.PreEnrollmentDataSummary, so that summary must already be set or this
        // line throws a null reference.
        var submitModel = _schedulingSubmitService.CreateSubmitModel(
            eftsFile, 
            _appStore.TechnicianUsername, 
            _administrationSettings.Location, 
            !_appStore.PreEnrollmentDataSummary.IsTransmitOnly);

        // Only Flurl timeouts are retried: three extra attempts one second apart, so a request
        // that keeps timing out is sent four times with about three seconds of waiting before the
        // exception surfaces; any other HTTP error fails on the first try.
        var policy = Polly.Policy
            .Handle<FlurlHttpTimeoutException>()
            .WaitAndRetryAsync(3, x => TimeSpan.FromMilliseconds(1000));

        // The same submit model is posted on every attempt.
        return await policy.ExecuteAsync(async () =>
        {
            return await _websiteInfo.ApimEnrollment
                .AppendPathSegments("kiosk")
                .PostJsonAsync(submitModel)
                .ReceiveJson<string[]>();
        });
    }

    /// <summary>
    /// Records a status change for the appointment at kiosk/{appointmentId}/event, tagged with the
    /// logged-in technician's username.
    /// </summary>
    public async Task AddAppointmentEventAsync(string appointmentId, AppointmentStatus appointmentStatus)
    {
        var appointmentEvent = new AppointmentEvent
        {
            AppointmentStatus = appointmentStatus,
            UserName = _appStore.TechnicianUsername
        };

        await _websiteInfo.ApimEnrollment
            .AppendPathSegments("kiosk", appointmentId, "event")
            .PostJsonAsync(appointmentEvent);
    }

    public async Task<AppointmentSurveyReason[]> GetAppointmentSurveyReasons()
    {
        return await _websiteInfo.ApimEnrollment
            .AppendPathSegments("Appointment", "SurveyReason", "List")
            .GetJsonAsync<AppointmentSurveyReason[]>();
    }

    public async Task SubmitAppointmentSurvey(AppointmentSurvey appointmentSurvey)
    {
        await _websiteInfo.ApimEnrollment
            .AppendPathSegments("Appointment", "SurveyResult")
            .PostJsonAsync(appointmentSurvey);
    }

    public async Task<ShippingSummary[]> GetShippingAsync(string appointmentId)
    {
        return await _websiteInfo.ApimEnrollment
            .AppendPathSegments("kiosk", "shipping", appointmentId)
            .GetJsonAsync<ShippingSummary[]>();
    }

    /// <summary>
    /// Posts to kiosk/shipping with the appointment id and method in the body, unlike
    /// GetShippingAsync, which puts the id in the path.
    /// </summary>
    public async Task UpdateShippingAsync(string appointmentId, string shippingMethod)
    {
        var shippingUpdate = new ShippingUpdateModel
        {
            AppointmentId = appointmentId,
            ShippingMethod = shippingMethod
        };

        await _websiteInfo.ApimEnrollment
            .AppendPathSegments("kiosk", "shipping")
            .PostJsonAsync(shippingUpdate);
    }

    /// <summary>
    /// The copy count is appended as its own path segment, for example
    /// kiosk/shipping/{appointmentId}/2, and the POST carries no body.
    /// </summary>
    public async Task UpdateCardCopiesAsync(string appointmentId, short copies)
    {
        await _websiteInfo.ApimEnrollment
            .AppendPathSegments("kiosk", "shipping", appointmentId, copies)
            .PostAsync(null);
    }

    /// <summary>
    /// On any failure, including deserialization, the exception is written to the Windows event log
    /// and null is returned instead of thrown, so callers must handle null.
    /// </summary>
    public async Task<StationSettings> GetStationSettings()
    {
        try
        {
            return await _websiteInfo.ApimEnrollment
                .AppendPathSegments("kiosk", "station", "settings", _administrationSettings.Location)
                .GetJsonAsync<StationSettings>();
        }
        catch (Exception e)
        {
            new EventLogWriter().Write(e, "Station settings import error", EventLogEntryType.Error);
            return null;
        }
    }

    /// <summary>
    /// Sends the default card printer name as the JSON body, or an empty string when none is set,
    /// so the server always receives a value; failures are only logged.
    /// </summary>
    public async Task UpdateStationPrinter()
    {
        try
        {
            await _websiteInfo.ApimEnrollment
                .AppendPathSegments("kiosk", "station", "printer", _administrationSettings.Location)
                .PostJsonAsync(_cardPrintSettings.DefaultPrinter ?? String.Empty);
        }
        catch (Exception ex)
        {
            new EventLogWriter().Write(ex, "Station printer update error", EventLogEntryType.Error);
        }
    }
}
