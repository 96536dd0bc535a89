/*
 * Contract for writing a pre-enrollment's requirements into an EFTS file.
 */
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts;

namespace CyvaTro.Demographics.Scheduling.Abstract;

public interface IImportRequirements
{
    void Import(SchedulingPreEnrollment preEnrollment, EftsFile eftsFile);
}
