/*
 * Sends a finished EftsFile to the scheduling kiosk endpoint. CreateSubmitModel copies the file
 * with Clone and lifts the appointment id into the SubmitModel. It then clears the appointment id,
 * email and phone fields from the copy and serializes it. SubmitAsync takes the technician from
 * the current user, the station from the location setting and the merge flag from the stored
 * pre-enrollment data, then posts the model.
 */
using System.ComponentModel.Composition;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Scheduling;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type01.Scheduling;
using CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using Flurl;
using Flurl.Http;

namespace CyvaTro.PreEnrollment.Services;

[Export(typeof(ISchedulingSubmitService))]
public class SchedulingSubmitService : ISchedulingSubmitService
{
    private readonly ICurrentUser _currentUser;
    private readonly IWebsiteInfoDataAccess _websiteInfo;
    private readonly AdministrationSettings _administrationSettings;
    private readonly IPreEnrollDataStore _preEnrollDataStore;

    [ImportingConstructor]
    public SchedulingSubmitService(ICurrentUser _currentUser, IWebsiteInfoDataAccess _websiteInfo, AdministrationSettings _administrationSettings, IPreEnrollDataStore _preEnrollDataStore)
    {
        this._currentUser = _currentUser;
        this._websiteInfo = _websiteInfo;
        this._administrationSettings = _administrationSettings;
        this._preEnrollDataStore = _preEnrollDataStore;
    }
    
    public SubmitModel CreateSubmitModel(EftsFile eftsFile, string technician, string stationId, bool isMerge = true)
    {
        // Every field read and clear below works on the clone, not on the eftsFile argument.
        var clonedEftsFile = eftsFile.Clone();
        var result = new SubmitModel
        {
            AppointmentId = clonedEftsFile.GetField<AppointmentId>(),
            Technician = technician,
            StationId = stationId,
            IsMerge = isMerge
        };

        // Must come after the AppointmentId read above; clearing first would leave the model
        // without an appointment id.
        SchedulingSubmitService.CleanEft(clonedEftsFile);
        
        result.EftsFile = clonedEftsFile.Serialize();
        return result;
    }

    private static void CleanEft(EftsFile eftsFile)
    {
        eftsFile.ClearField<AppointmentId>();
        eftsFile.ClearField<Email>();
        eftsFile.ClearField<Phone>();
    }

    public async Task<string[]> SubmitAsync(EftsFile eftsFile)
    {
        if (_currentUser.IsOffline)
        {
            // Offline is reported as a one-message result in the same string-array form as the
            // server's reply, not as an exception.
            return ["The user is currently offline and cannot upload files"];
        }
        
        // IsMerge is the inverse of IsTransmitOnly, so transmit-only data is submitted with
        // IsMerge false.
        var submitModel = CreateSubmitModel(eftsFile, _currentUser.UserName, _administrationSettings.Location, !_preEnrollDataStore.PreEnrollData.IsTransmitOnly);
        // POST ApimEnrollment/kiosk with the model as JSON; the reply is read as a string array.
        return await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk").PostJsonAsync(submitModel).ReceiveJson<string[]>();
    }
}
