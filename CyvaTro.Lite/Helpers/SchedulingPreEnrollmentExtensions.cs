/*
 * Maps a scheduling appointment onto a PreEnrollmentDataSummary. Most fields copy across by name,
 * while the requested services and the capture profile are derived from the appointment's
 * fingerprint, photograph and signature sections.
 */
using System.Collections.Generic;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Lite.Helpers;

public static class SchedulingPreEnrollmentExtensions
{
    /// <summary>The kiosk's view of a scheduling appointment (ApiPortalService.ValidateRegistrationCode): applicant, services to capture, result delivery.</summary>
    public static PreEnrollmentDataSummary ConvertSchedulingPreEnrollment(this SchedulingPreEnrollment appointment)
    {
        // Services are added in a fixed order. Fingerprint is added whenever a fingerprint section
        // exists. Photograph is added only when its Capture flag is true, and Signature only when
        // CaptureApplicant is true. A null photograph or signature section adds nothing. For
        // example, a fingerprint section plus a signature with CaptureApplicant true gives
        // [Fingerprint, Signature].
        var services = new List<DeviceServices>();
        if (appointment.Fingerprint is not null) services.Add(DeviceServices.Fingerprint);
        if (appointment.Photograph?.Capture == true) services.Add(DeviceServices.Photograph);
        if (appointment.Signature?.CaptureApplicant == true) services.Add(DeviceServices.Signature);

        // CaptureProfile is Type04 only when the fingerprint section exists with
        // CaptureFlatsAndRolls true. A missing section or a false flag gives Type14Slaps.
        return new PreEnrollmentDataSummary
        {
            Name = new Name { First = appointment.FirstName, Middle = appointment.MiddleName, Last = appointment.LastName, Suffix = appointment.Suffix },
            AppointmentTypeId = appointment.AppointmentTypeId,
            CaptureProfile = appointment.Fingerprint?.CaptureFlatsAndRolls == true ? CaptureProfile.Type04 : CaptureProfile.Type14Slaps,
            RequestedServices = services.ToArray(),
            Email = appointment.Email,
            Phone = appointment.Phone,
            CardCopies = appointment.CardCopies,
            CardShipping = appointment.CardShipping,
            CardLayoutType = appointment.LayoutType,
            IsPrintingAvailable = appointment.IsPrintingAvailable,
            IsAutoPrint = appointment.IsAutoPrint,
            IsTransmitOnly = appointment.IsTransmitOnly,
            IsBillApplicant = appointment.IsBillApplicant,
            IsRatingsVisible = appointment.IsRatingsVisible,
            IdNumber = appointment.IdNumber,
            IdIssueDate = appointment.IdIssueDate,
            IdExpirationDate = appointment.IdExpirationDate,
            IdDocumentType = appointment.IdDocumentType,
            IdDocumentCountry = appointment.IdDocumentCountry,
            IdDocumentState = appointment.IdDocumentState,
            ThirdPartyAgency = appointment.ThirdPartyAgency,
            ProcessingAgency = appointment.ProcessingAgency,
        };
    }
}
