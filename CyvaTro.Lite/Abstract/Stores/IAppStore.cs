using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Technician;
using CyvaTro.Lite.Enums;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Stores;

/// <summary>Application-wide shared state covering the customer, appointment, technician, and demo-mode context.</summary>
[InheritedExport]
public interface IAppStore
{
    /// <summary>Registration or appointment code entered by the customer at check-in.</summary>
    string RegistrationCode { get; set; }

    /// <summary>Date of birth entered by the customer for pre-enrollment lookup.</summary>
    DateTime? DateOfBirth { get; set; }

    /// <summary>Validated pre-enrollment data summary.</summary>
    PreEnrollmentDataSummary PreEnrollmentDataSummary { get; set; }

    /// <summary>Modal buttons to present.</summary>
    IEnumerable<ModalButtonTypes> ModalButtonTypes { get; set; }

    /// <summary>Services this station is registered to provide.</summary>
    IEnumerable<DeviceServices> Capabilities { get; set; }

    /// <summary>Appointment survey reasons.</summary>
    IEnumerable<AppointmentSurveyReason> SurveyReasons { get; set; }

    /// <summary>Service menu state shared across the services pages.</summary>
    IServiceStore ServiceStore { get; set; }

    /// <summary>Whether the application is running in demo mode.</summary>
    bool IsDemoMode { get; set; }

    /// <summary>Whether the current pass is a registration.</summary>
    bool IsRegistration { get; set; }

    /// <summary>Whether the current pass is a scheduling pass.</summary>
    bool IsScheduling { get; }

    /// <summary>Whether the applicant supplied an identity document.</summary>
    bool HasIdentityDocument { get; set; }

    /// <summary>Technician username captured at login.</summary>
    string? TechnicianUsername { get; set; }

    /// <summary>Bearer token returned by the API for the authenticated technician.</summary>
    string? TechnicianBearerToken { get; set; }

    /// <summary>Signature data of the technician.</summary>
    SignatureData? TechnicianSignature { get; set; }

    /// <summary>Login code the technician entered.</summary>
    string? LoginCode { get; set; }

    /// <summary>Clears the stored state.</summary>
    void Clear();
}
