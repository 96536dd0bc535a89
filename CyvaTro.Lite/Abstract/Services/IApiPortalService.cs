using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Settings;
using CyvaTro.Contracts.Models.Shipping;
using CyvaTro.Efts;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Appointment-portal endpoints used to validate registration, collect survey feedback, and report appointment events.</summary>
[InheritedExport]
public interface IApiPortalService
{
    /// <summary>Resolves an applicant's name for a given appointment ID.</summary>
    Task<string> GetApplicantName(string appointmentId);

    /// <summary>Validates a registration code and date of birth (month and day).</summary>
    Task<PreEnrollmentDataSummary> ValidateRegistrationCode(string appointmentId, string dobMonthAndDay);

    /// <summary>Submits an EFTS file for an appointment.</summary>
    Task<string[]> SubmitEFTS(EftsFile eftsFile, string appointmentId);

    /// <summary>Loads the catalog of appointment survey reasons.</summary>
    Task<AppointmentSurveyReason[]> GetAppointmentSurveyReasons();

    /// <summary>Submits the completed customer appointment survey.</summary>
    Task SubmitAppointmentSurvey(AppointmentSurvey appointmentSurvey);

    /// <summary>Reports an appointment status event to the API.</summary>
    Task AddAppointmentEventAsync(string appointmentId, AppointmentStatus appointmentStatus);

    /// <summary>Loads the shipping options for an appointment.</summary>
    Task<ShippingSummary[]> GetShippingAsync(string appointmentId);

    /// <summary>Updates the chosen shipping method for an appointment.</summary>
    Task UpdateShippingAsync(string appointmentId, string shippingMethod);

    /// <summary>Updates the number of card copies for an appointment.</summary>
    Task UpdateCardCopiesAsync(string appointmentId, short copies);

    /// <summary>Loads the station settings.</summary>
    Task<StationSettings?> GetStationSettings();

    /// <summary>Updates the station's printer with the API.</summary>
    Task UpdateStationPrinter();
}
