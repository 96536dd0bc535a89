/*
 * Contract for writing a scheduling pre-enrollment's data into an EFTS file.
 */
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts;

namespace CyvaTro.Demographics.Scheduling.Abstract;

public interface IImportDemographics
{
    void Import(SchedulingPreEnrollment preEnrollment, EftsFile eftsFile);
}
