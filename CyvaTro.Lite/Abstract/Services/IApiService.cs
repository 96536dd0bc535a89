using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Billing;
using CyvaTro.Contracts.Models.Technician;
using CyvaTro.Efts;
using CyvaTro.Models;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Station, technician, and pre-enrollment endpoints the application calls.</summary>
[InheritedExport]
public interface IApiService
{
    /// <summary>Checks whether the API is reachable.</summary>
    Task<bool> GetHeartbeat();

    /// <summary>Resolves a serial number to a registered station.</summary>
    Task<Station> GetStationAsync(string serialNo);

    /// <summary>Loads the services the station is registered to provide.</summary>
    Task<DeviceServices[]> GetStationCapabilities(string stationId);

    /// <summary>Reports the running application version to the API.</summary>
    Task UpdateStationVersionAsync(string stationId);

    /// <summary>Logs a technician in with a login code.</summary>
    Task<LoginResult> LoginUser(string code);

    /// <summary>Requests a login code for the given phone number.</summary>
    Task<bool> RequestCode(string phone);

    /// <summary>Requests an email login code for the given address.</summary>
    Task<bool> RequestCodeEmail(string email);

    /// <summary>Loads the API management key.</summary>
    Task GetApimKeyAsync();

    /// <summary>Registers a technician signature image with the API.</summary>
    Task<bool> RegisterSignature(string token, SignatureData signature);

    /// <summary>Checks whether a technician already has a registered signature.</summary>
    Task<bool> CheckTechnicianHasSignature(string token);

    /// <summary>Downloads a technician's registered signature by username.</summary>
    Task<SignatureData?> GetTechnicianSignature(string username);

    /// <summary>Resolves an applicant's name for a given code.</summary>
    Task<string> GetApplicantName(string code);

    /// <summary>Validates a pre-enrollment code and date of birth and returns the applicant's pre-enrollment data summary.</summary>
    Task<PreEnrollmentDataSummary> ValidateRegistrationCode(string code, string monthDayOfBirth);

    /// <summary>Submits an EFTS file to the API.</summary>
    Task<AppointmentCharges> SubmitEFTS(EftsFile eftsFile, string username);
}
