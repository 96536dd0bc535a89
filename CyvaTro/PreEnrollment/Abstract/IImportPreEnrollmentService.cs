/*
 * Declares the lookup of a scheduling pre-enrollment by appointment id, birth date and optional
 * tcr.
 */
using CyvaTro.Contracts.Models.Appointment;
using System.Threading.Tasks;

namespace CyvaTro.PreEnrollment.Abstract
{
    public interface IImportPreEnrollmentService
    {
        Task<SchedulingPreEnrollment> GetAsync(string appointmentId, string dateOfBirth, string tcr = null);
    }
}
