/*
 * Describes the signature requirement of an appointment type; an object initializer must set
 * RecordType, CaptureApplicant and CaptureTechnician.
 */
namespace CyvaTro.Contracts.Models.Appointment;

public class AppointmentTypeSignature
{
    public string Id { get; set; } = null!;
    public required short RecordType { get; set; }
    public required bool CaptureApplicant { get; set; }
    public required bool CaptureTechnician { get; set; }
    public bool IsRequired { get; set; }
    public string? Format { get; set; }
}
