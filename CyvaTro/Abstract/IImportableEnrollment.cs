/*
 * Carries an appointment id and its scheduling pre-enrollment for importing.
 */
using CyvaTro.Contracts.Models.Appointment;

namespace CyvaTro.Abstract;

public interface IImportableEnrollment
{
    string AppointmentId { get; set; }

    SchedulingPreEnrollment PreEnrollment { get; set; }
}
